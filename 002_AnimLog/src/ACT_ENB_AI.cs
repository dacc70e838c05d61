/// <summary>
/// Boss AI kinds; NONE is no AI.
/// </summary>
public enum ACT_ENB_AI
{
	NONE = -1,
	MINOB_01,
	NUM,
}
