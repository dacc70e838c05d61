/// <summary>
/// Plain data holder: user_id starts at -1, the strings start empty and is_new_user starts at zero.
/// </summary>
public class DBG_DebugAuth
{
	public string sim_fqdn = string.Empty;
	public string act_fqdn = string.Empty;
	public string act_port = string.Empty;
	public int user_id = -1;
	public string serial_id = string.Empty;
	public int is_new_user = 0;
}
