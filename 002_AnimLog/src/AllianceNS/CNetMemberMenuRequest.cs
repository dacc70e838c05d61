namespace AllianceNS
{
	/// <summary>
	/// Request that fetches a list of members to pick from (banish, sub-leader, leader handover).
	/// GetMenuData gives the list once the request has been parsed.
	/// </summary>
	public abstract class CNetMemberMenuRequest : Shop.INetAccessRequest
	{
		public abstract SIM_AllianceMemberMenu GetMenuData();
	}
}
