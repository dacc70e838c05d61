/// <summary>
/// A user shown on the field map, as read by SimFieldMap.parseUser.
/// </summary>
public class SIM_Field_User
{
	public int		user_id;				// ユーザーID
	public string	name = string.Empty;	// ユーザー名
	public int		alliance_id;			// 同盟ID
	public int		castle_level;			// 本拠レベル
	public int		attr;					// 属性（練習中かどうかのフラグ）
	public int		master_alliance_id;		// 親同盟ID (0:なし)
	public int		is_beginner;			// 初心者の村フラグ
	public int		is_ban;					// BAN村フラグ
	public int		is_leader;				// 君主城マップかどうかフラグ
	public int		arena_award_grade;		// 闘技場の称号グレード

	public SIM_Field_User()
	{
	}
}
