/// <summary>
/// Kinds of common enemy; NONE is no enemy.
/// </summary>
public enum ACT_EN_JOB
{
	NONE = -1,
	GOBFI,		//	goblin fighter
	NUM,
}
