namespace UnitEditCommonDefine
{
	/// <summary>
	/// Sort key of the card lists, in the order the sort key selector lists them.
	/// </summary>
	public enum SortKey
	{
		Race,			// 種族
		Rarity,			// レア度
		SkillCount,		// スキル数
		Cost,			// コスト
		Attack,			// 攻撃
		Defense,		// 防御
		Intelli,		// 知力
		Agility,		// 敏捷
		Siege,			// 攻城
		Range,			// 射程
		Level,			// レベル
		HeadCount,		// 兵数
		Stamina,		// スタミナ
		Edition,		// エディション
	}
}
