/// <summary>
/// Management page of an alliance: the viewer's authority, the leadership handover state and the
/// pending requests, one list per kind.
/// </summary>
public class SIM_AllianceManage
{
	/// <summary>
	/// One pending request from a player or an alliance.
	/// </summary>
	public class Request
	{
		/// <summary>
		/// Request id, or the user id of the requesting player when the profile is opened.
		/// </summary>
		public int		id;
		/// <summary>
		/// Requesting alliance; board join requests are answered by this id.
		/// </summary>
		public int		alliance_id;
		public string	name;
		public string	str_type;
		public int		level;
		public int		lx;
		public int		ly;
		public string	comment;
		/// <summary>
		/// Confirmation texts shown before accepting and before refusing.
		/// </summary>
		public string	str_dialog;
		public string	str_dialog_deny;
	}

	public int		is_leader;
	public int		is_sub_leader;
	public int		subleader_exist;
	public int		member_num;
	public int		recruit_flg;
	/// <summary>
	/// Nonzero while the viewer has asked to leave.
	/// </summary>
	public int		is_leave_req;
	/// <summary>
	/// Nonzero while a leadership handover is pending, to leader_change_name until leader_change_tm.
	/// </summary>
	public int		is_leader_change;
	public string	leader_change_name;
	public int		leader_change_tm;

	public Request[]	bbs_join_req_list;
	public Request[]	join_req_list;
	public Request[]	leave_req_list;
	public Request[]	invite_req_list;
}
