/// <summary>
/// Family of a character.
/// </summary>
public enum ACT_FAMILY
{
	NONE,
}
