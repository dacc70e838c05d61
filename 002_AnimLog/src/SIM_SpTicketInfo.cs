/// <summary>
/// Plain data holder: both ints start at zero, and title and msg start empty.
/// </summary>
public class SIM_SpTicketInfo
{
	public int show_flg;
	public int type;
	public string title = string.Empty;
	public string msg = string.Empty;
}
