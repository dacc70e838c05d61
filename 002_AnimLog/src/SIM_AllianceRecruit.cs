/// <summary>
/// Holds the single recruit_flg value read from the recruit response.
/// </summary>
public class SIM_AllianceRecruit
{
	
	public int recruit_flg;
}
