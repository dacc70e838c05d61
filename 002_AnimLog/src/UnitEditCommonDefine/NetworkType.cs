namespace UnitEditCommonDefine
{
	/// <summary>
	/// Which request a card drop sends (UnitFormData.networkType); _Present is the same for a
	/// monster still in the presents.
	/// </summary>
	public enum NetworkType
	{
		Unit,					// 編成
		SkillUp,				// スキル強化
		SkillUp_Present,		// スキル強化 (プレゼント)
		SkillLearn,				// スキル習得
		MonsterAwake,			// モンスター覚醒
		MonsterAwake_Present,	// モンスター覚醒 (プレゼント)
		CommanderAwake,			// 将軍覚醒
	}
}
