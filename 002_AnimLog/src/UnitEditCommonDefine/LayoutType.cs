namespace UnitEditCommonDefine
{
	/// <summary>
	/// What the monster cards show: their skills or their awakening.
	/// </summary>
	public enum LayoutType
	{
		Skill,		// スキル
		Awake,		// 覚醒
	}
}
