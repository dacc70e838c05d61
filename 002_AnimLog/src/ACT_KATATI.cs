/// <summary>
/// Shape of a hit area.
/// </summary>
public enum ACT_KATATI
{
	CIRCLE,
}
