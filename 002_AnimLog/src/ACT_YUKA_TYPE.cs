/// <summary>
/// Floor kinds that hurt a player standing on them (index of CActCharaBase.m_damage_yuka_time).
/// </summary>
public enum ACT_YUKA_TYPE
{
	DOKU,			// 毒床
	DENGEKI,		// 電撃床
	NUM,
}
