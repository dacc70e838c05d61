/// <summary>
/// One popup shown on entering the town: three lines of text, or a card when the entry carries
/// a monster or a commander (never both; monster wins).
/// </summary>
public class SIM_PopupMessageList
{
	public string		msg1;		// メッセージ1
	public string		msg2;		// メッセージ2
	public string		msg3;		// メッセージ3
	public SIM_Monster	monster;	// 入手したモンスター
	public SIM_Commander	commander;	// 入手した将軍
}
