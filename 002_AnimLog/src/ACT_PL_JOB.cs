/// <summary>
/// Player jobs of the action game. The order follows AppGlobal.m_PlJobLevel; a player's m_job
/// (0 when unset) is cast to this enum, so 0 is the default WARRI_01.
/// </summary>
public enum ACT_PL_JOB
{
	WARRI_01,		// 剣士
	HEAVW_01,		// 重戦士
	HEALR_01,		// 聖職者
	MAGIC_01,		// 魔術師
	NINJA_01,		// 忍者
	NUM,
}
