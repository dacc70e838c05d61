/// <summary>
/// Whether a thing exists: not yet, on, or ended.
/// </summary>
public enum ACT_EXIST
{
	NONE,
	ON,
	END,
}
