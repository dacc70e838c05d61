/// <summary>
/// Player level rows; NONE is no level.
/// </summary>
public enum ACT_PLAYER_LEVEL
{
	NONE = -1,
	WARRI_01_LV01,
	NUM,
}
