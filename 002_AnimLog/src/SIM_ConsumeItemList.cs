/// <summary>
/// One kind of consumable action-game item the player owns, and how many.
/// </summary>
public class SIM_ConsumeItemList
{
	public int		consume_id;		// アイテムID
	public int		consume_num;	// 所持数
}
