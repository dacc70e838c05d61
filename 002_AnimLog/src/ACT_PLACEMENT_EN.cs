/// <summary>
/// Enemy placement rows; NONE is none.
/// </summary>
public enum ACT_PLACEMENT_EN
{
	NONE = -1,
	TOWER_0_LV1_F0,
	NUM,
}
