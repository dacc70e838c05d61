namespace UnitEditCommonDefine
{
	/// <summary>
	/// Which card a tutorial arrow is put on.
	/// </summary>
	public enum ArrowLayer
	{
		CommanderCard,		// 将軍カード
		MonsterCard,		// モンスターカード
		SynthesisCard,		// 合成のカード
	}
}
