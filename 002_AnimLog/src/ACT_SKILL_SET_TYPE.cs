/// <summary>
/// How the skills are set: one of two single sets, or several.
/// </summary>
public enum ACT_SKILL_SET_TYPE
{
	TYPE_1,
	TYPE_2,
	MULTI,
}
