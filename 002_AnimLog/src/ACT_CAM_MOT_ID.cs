/// <summary>
/// Motion patterns a following camera can choose (ActCameraData.cmt_id).
/// </summary>
public enum ACT_CAM_MOT_ID
{
}
