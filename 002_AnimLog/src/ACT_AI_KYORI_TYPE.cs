/// <summary>
/// Distance band an AI puts its target in.
/// </summary>
public enum ACT_AI_KYORI_TYPE
{
	LONG,
}
