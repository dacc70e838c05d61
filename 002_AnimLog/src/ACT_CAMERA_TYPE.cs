/// <summary>
/// How a camera cut follows: a target, locked on a target, fixed on a target, or by motion.
/// </summary>
public enum ACT_CAMERA_TYPE
{
	TARGET,			//	追従
	TARGET_LOCK,	//	ロックオン
	TARGET_KOTEI,	//	固定
	MOTION,			//	モーション
}
