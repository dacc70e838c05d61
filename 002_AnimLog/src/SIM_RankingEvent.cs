/// <summary>
/// One event ranking tab: its type (the ranking "type" to ask for) and its captions.
/// </summary>
public class SIM_RankingEvent
{
	public int		type;				// イベントのランキング種別
	public string	event_name;			// イベント名
	public string	tab_name;			// タブ名
	public string	caption_name;		// 名前の見出し
	public string	score_caption;		// スコアの見出し
	public string	caption_1;			// 見出し1
	public string	caption_2;			// 見出し2
	public string	caption_3;			// 見出し3
}
