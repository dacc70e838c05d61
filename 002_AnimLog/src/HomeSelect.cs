/// <summary>
/// The area select (HomeSelect) data: the areas of the world a castle can be built in.
/// </summary>
public class HomeSelect
{
	/// <summary>
	/// One area; its id is the value sent as "area" when entering it.
	/// </summary>
	[System.Serializable]
	public class HomeSelectArea
	{
		public int		id;			// エリアID
	}
}
