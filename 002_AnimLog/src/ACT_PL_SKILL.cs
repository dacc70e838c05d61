/// <summary>
/// Player skills; NONE is no skill.
/// </summary>
public enum ACT_PL_SKILL
{
	NONE = -1,
	WARRI_01_ATTACK01,
	NUM,
}
