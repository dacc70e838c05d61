/// <summary>
/// Texts of an action-game item as the menus show it.
/// </summary>
public class ActUIDefaultItem
{
	/// <summary>
	/// アイテム名
	/// </summary>
	public static string GetItemName( int item_id )
	{
		return StatusUtil.GetItemName( item_id );
	}
}
