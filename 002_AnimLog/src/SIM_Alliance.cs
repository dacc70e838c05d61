/// <summary>
/// One alliance as shown on its top screen: profile, donation progress, the viewer's state and
/// button texts, and the three relation lists.
/// </summary>
public class SIM_Alliance
{
	public SIM_ResourceData	resource;
	public string	name;
	public int		alliance_id;
	public int		leader_user_id;
	public string	leader_name;
	public int		level;
	public int		member_num;
	public int		member_max;
	/// <summary>
	/// Bonuses in hundredths: 150 means 1.5.
	/// </summary>
	public int		exp_bonus_m100;
	public int		material_bonus_m100;
	public long		donation_now;
	public long		donation_next;
	public long		score;
	public int		rank;
	public string	comment;
	public int		is_recruit;
	/// <summary>
	/// Nonzero when the viewer belongs to this alliance.
	/// </summary>
	public int		is_my_alliance;
	/// <summary>
	/// 0 when the alliance has no master alliance.
	/// </summary>
	public int		master_alliance_id;
	public string	master_alliance_name;
	public int		state;
	public string	state_msg;
	public string	button_msg;
	public string	dialog_msg;
	public int		state_2;
	public string	state_2_msg;
	public string	button_2_msg;
	public string	dialog_2_msg;
	public int		join_req_alliance_id;
	public int		slave_num;
	public int		slave_member_num;
	public int		nation;
	public string	nation_message;
	public int		bbs_state;
	public string	bbs_state_msg;
	public string	bbs_button_msg;
	public string	bbs_dialog_msg;
	/// <summary>
	/// Null when the alliance has no relation of that kind.
	/// </summary>
	public SIM_AllianceListInfo[]	friendly_list;
	public SIM_AllianceListInfo[]	inviolability_list;
	public SIM_AllianceListInfo[]	enemy_list;
	/// <summary>
	/// The viewer's alliance's relation toward this one, and toward its master (0 none).
	/// </summary>
	public int		relation_type;
	public int		master_relation_type;
}
