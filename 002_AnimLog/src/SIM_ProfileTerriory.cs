/// <summary>
/// The territories of a player's profile.
/// </summary>
public class SIM_ProfileTerriory
{
	/// <summary>
	/// One territory: its id, kind and name and the resources it yields, as display text.
	/// </summary>
	public class SIM_ProfileTerrioryField
	{
		public int		id;			// フィールドID
		public int		type;		// 種類
		public string	name;		// 名前
		public string	wood;		// 木材
		public string	stone;		// 石材
		public string	iron;		// 鉄
	}
}
