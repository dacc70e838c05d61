/// <summary>
/// Time left on a floor, as shown to the player.
/// </summary>
public enum ACT_TIME_STATE
{
	NONE,
	NOKORI_10_MIN,
	NOKORI_5_MIN,
	NOKORI_1_MIN,
}
