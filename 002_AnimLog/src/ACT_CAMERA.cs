/// <summary>
/// Camera ids (ActCameraData.next_id, the camera's mode).
/// </summary>
public enum ACT_CAMERA
{
	TARGET,			//	追従
	TARGET_LOCK,	//	ロックオン
}
