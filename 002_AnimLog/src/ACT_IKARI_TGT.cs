/// <summary>
/// Whom a boss rage turns on.
/// </summary>
public enum ACT_IKARI_TGT
{
	NONE,
	TEKI,
	TEKI_ALL,
}
