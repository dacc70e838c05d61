/// <summary>
/// Front or back.
/// </summary>
public enum ACT_FB_TYPE
{
	FRONT,
	BACK,
}
