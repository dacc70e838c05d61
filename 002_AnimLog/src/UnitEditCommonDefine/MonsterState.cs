namespace UnitEditCommonDefine
{
	/// <summary>
	/// State of an owned monster (SIM_UniqData.state as the unit edit screen reads it).
	/// </summary>
	public enum MonsterState
	{
		Wait,					// 待機中
		Unit,					// 編成中
		BattleSortie,			// 出撃中
		BattleReturn,			// 帰還中
		BattleReinforcement,	// 援軍用意
		Auction,				// 売却中
		Create,					// 使い中 (生産)
		Weapon,					// 武器装備中
	}
}
