namespace ReportNS
{
	/// <summary>
	/// What the battle report screens show over the two sides: nothing extra, the players' unit
	/// info panels, or (the report screen's default) the cards with each side's win or loss.
	/// </summary>
	public enum SHOWMODE
	{
		NONE,		// 表示なし
		UNITINFO,	// プレイヤー情報
		CARDINFO,	// カード・勝敗
	}
}
