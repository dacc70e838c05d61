/// <summary>
/// Holds an alliance's member list: leader and subleader user ids, a connect_enable flag, and one
/// Member per user with scores, donation, town count and castle position.
/// </summary>
public class SIM_AllianceMember
{
	public class Member
	{
		public int		user_id;
		public string	user_name;
		public long		score_alliance;
		public int		rank_user;
		public long		score_user;
		public int		donation;
		public int		town_num;
		public int		is_connect;
		public int		town_visible;
		public int		castle_field_id;
		public int		castle_lx;
		public int		castle_ly;
		public int		arena_award_grade;
	}

	public int		leader_user_id;
	public int		subleader_user_id;
	public int		connect_enable;
	public Member[]	members;
}
