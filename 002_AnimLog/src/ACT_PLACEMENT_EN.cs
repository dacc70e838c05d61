/// <summary>
/// Enemy placement rows; NONE is none.
/// </summary>
public enum ACT_PLACEMENT_EN
{
	NONE = -1,
	NUM,
}
