namespace UnitEditCommonDefine
{
	/// <summary>
	/// What the monster cards show: their head count (the unit layout), their skills or their
	/// awakening.
	/// </summary>
	public enum LayoutType
	{
		Unit,		// 編成 (兵数)
		Skill,		// スキル
		Awake,		// 覚醒
	}
}
