/// <summary>
/// Plain data holder: user_id starts at -1 and every string starts empty rather than null.
/// </summary>
public class SEQ_RegistAccount
{
	public string sim_fqdn = string.Empty;
	public string act_fqdn = string.Empty;
	public string act_port = string.Empty;
	public int user_id = -1;
	public string serial_id = string.Empty;
	public string mail_address = string.Empty;
}
