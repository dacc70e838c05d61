namespace UnitEditCommonDefine
{
	/// <summary>
	/// State of a commander (SIM_Commander.UniqData.state).
	/// </summary>
	public enum CommanderState
	{
		Wait,					// 待機中
		Unit,					// 編成中
		BattleSortie,			// 出撃中
		BattleReturn,			// 帰還中
		BattleReinforcement,	// 援軍用意
	}
}
