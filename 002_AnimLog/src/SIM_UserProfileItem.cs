/// <summary>
/// The profile items a player has collected.
/// </summary>
public class SIM_UserProfileItem
{
	/// <summary>
	/// One profile item: its number in the collection, its description and how many are owned.
	/// </summary>
	public class Item
	{
		public int		idx;		// 番号
		public string	comment;	// 説明
		public int		num;		// 所持数
	}
}
