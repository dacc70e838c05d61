/// <summary>
/// Skill slots; NONE is no slot.
/// </summary>
public enum ACT_SKILL_WAKU
{
	NONE = -1,
	WAKU_0,
	WAKU_1,
	WAKU_2,
	WAKU_3,
	NUM,
}
