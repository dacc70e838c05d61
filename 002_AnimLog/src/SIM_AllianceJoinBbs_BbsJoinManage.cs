/// <summary>
/// One page of the alliances that share this alliance's join board.
/// </summary>
public class SIM_AllianceJoinBbs_BbsJoinManage
{
	public class Join_List
	{
		/// <summary>
		/// Row number shown as "NO. idx".
		/// </summary>
		public int		idx;
		public int		alliance_id;
		public string	name;
		public int		level;
		public int		field_id;
		public int		lx;
		public int		ly;
		public int		member_num;
	}

	public int			page_current;
	public int			page_max;
	public Join_List[]	join_lists;
}
