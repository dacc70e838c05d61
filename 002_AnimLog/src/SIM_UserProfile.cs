/// <summary>
/// A player's profile: who they are, their castle, their resources (own profile), a ban notice
/// and the history books they took part in.
/// </summary>
public class SIM_UserProfile
{
	/// <summary>
	/// One history book: the world and season it records, by name and by id.
	/// </summary>
	public class SIM_History
	{
		public int		world_id;		// ワールドID
		public string	world;			// ワールド名
		public int		season_id;		// シーズンID
		public string	season;			// シーズン名
	}

	public int					user_id;			// ユーザーID
	public string				user_name;			// ユーザー名
	public int					alliance_id;		// 同盟ID
	public int					castle_field_id;	// 城のフィールドID
	public int					town_visible;		// 街を見せるか (0:見せない)
	public string				comment;			// コメント
	public SIM_ResourceData		resource;			// 資源
	public string				ban_comment;		// 利用停止の説明 (無いときnull)
	public SIM_History[]		history_books;		// ヒストリカ
}
