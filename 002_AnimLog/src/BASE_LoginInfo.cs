/// <summary>
/// Plain data holder for login values; every numeric field starts at zero and warning_msg starts as
/// null.
/// </summary>
public class BASE_LoginInfo
{
	public int dp_base = 0;
	public int dp_friend = 0;
	public int dp_friend_cp = 0;
	public int dp_ghost = 0;
	public int start_seq = 0;
	public long game_tm_sec = 0;
	public long real_tm_msec = 0;
	public int daily_login_num = 0;
	public string warning_msg = null;
};
