namespace UnitEditCommonDefine
{
	/// <summary>
	/// The layouts of the synthesis side of the screen, chosen in the skill layout selector.
	/// </summary>
	public enum UnitLayout
	{
		SkillUp,			// スキル強化
		SkillLearn,			// スキル習得
		MonsterAwake,		// モンスター覚醒
		CommanderAwake,		// 将軍覚醒
	}
}
