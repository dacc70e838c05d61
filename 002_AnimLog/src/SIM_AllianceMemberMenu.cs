/// <summary>
/// Members offered for a management action (banish, sub-leader, leader handover).
/// </summary>
public class SIM_AllianceMemberMenu
{
	public class Member
	{
		public int		user_id;
		public string	name;
	}

	public Member[]	members;
}
