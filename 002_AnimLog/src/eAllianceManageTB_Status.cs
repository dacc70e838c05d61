/// <summary>
/// A yes/no flag of the alliance management reply (is_leader, is_sub_leader, subleader_exist,
/// is_leader_change): NOT is 0, IS is 1.
/// </summary>
public enum eAllianceManageTB_Status
{
	NOT,
	IS,
}
