/// <summary>
/// A bookmarked field-map point ("bookmarks" list): its field id, coordinates, level and the
/// name the player gave it (empty when none).
/// </summary>
public class SIM_Bookmark
{
	public int		field_id;				// フィールドID
	public int		x;						// X座標
	public int		y;						// Y座標
	public int		level;					// レベル
	public string	name = string.Empty;	// 名前

	public SIM_Bookmark()
	{
	}
}
