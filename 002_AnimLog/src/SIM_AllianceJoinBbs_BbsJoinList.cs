/// <summary>
/// The alliances that share one join board thread, with the time each joined.
/// </summary>
public class SIM_AllianceJoinBbs_BbsJoinList
{
	public class Join_List
	{
		public string	alliance_name;
		public long		create_tm;
	}

	public Join_List[]	join_lists;
}
