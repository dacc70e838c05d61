/// <summary>
/// An alliance that invited the player ("invite_alliance" list of the town reply).
/// </summary>
public class SIM_InvitationAlliance
{
	public int		alliance_id;	// 同盟ID
	public string	user_name;		// 勧誘したユーザー名
	public int		job_id;			// 役職ID
	public int		language;		// 言語
	public int		rank;			// ランク
	public int		lx;				// X座標
	public int		ly;				// Y座標
}
