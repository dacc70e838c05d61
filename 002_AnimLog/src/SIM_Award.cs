/// <summary>
/// One title (award) of a player: its number in the collection, its name and the message of the
/// grade reached.
/// </summary>
public class SIM_Award
{
	public int		idx;			// 番号
	public string	name;			// 称号名
	public string	msg_now_1;		// 現在の段階の説明
}
