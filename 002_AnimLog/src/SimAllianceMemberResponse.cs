/*
 * Parses the alliance member response into a SIM_AllianceMember. The public Parse reads leader,
 * subleader and connect_enable, then fills one Member for each entry of the members list through
 * the private overload. That overload reads required keys first and optional keys after them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceMemberResponse : CIResponse
{
	public SIM_AllianceMember data;
	
	public SimAllianceMemberResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}
	
	/// <summary>
	/// Keys user_id through is_connect are required; score_alliance and score_user are read as
	/// 64-bit values, while the other numbers are 32-bit.
	/// </summary>
	private void Parse(Dictionary<string, object> dict, out SIM_AllianceMember.Member member)
	{
		member = new SIM_AllianceMember.Member();
		
		member.user_id = Convert.ToInt32(dict["user_id"]);
		member.user_name = Convert.ToString(dict["user_name"]);
		member.score_alliance = Convert.ToInt64(dict["score_alliance"]);
		member.rank_user = Convert.ToInt32(dict["rank_user"]);
		member.score_user = Convert.ToInt64(dict["score_user"]);
		member.donation = Convert.ToInt32(dict["donation"]);
		member.town_num = Convert.ToInt32(dict["town_num"]);
		member.is_connect = Convert.ToInt32(dict["is_connect"]);
		// town_visible, castle_field_id, castle_lx, castle_ly and arena_award_grade each fall back
		// to 0 when absent, so an entry with no castle data reads as field 0 at position 0,0.
		member.town_visible = dict.ContainsKey("town_visible") ? Convert.ToInt32(dict["town_visible"]) : 0;
		member.castle_field_id = dict.ContainsKey("castle_field_id") ? Convert.ToInt32(dict["castle_field_id"]) : 0;
		member.castle_lx = dict.ContainsKey("castle_lx") ? Convert.ToInt32(dict["castle_lx"]) : 0;
		member.castle_ly = dict.ContainsKey("castle_ly") ? Convert.ToInt32(dict["castle_ly"]) : 0;
		member.arena_award_grade = dict.ContainsKey("arena_award_grade") ? Convert.ToInt32(dict["arena_award_grade"]) : 0;
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceMember();
		
		// members is looked up before the leader keys, so if it is missing, the exception is
		// thrown after data has been replaced but before any of its fields are set.
		List<object> members = dict["members"] as List<object>;
		int cnt_d = members.Count;
		
		data.leader_user_id			= Convert.ToInt32(dict["leader_user_id"]);
		data.subleader_user_id		= Convert.ToInt32(dict["subleader_user_id"]);
		data.connect_enable			= Convert.ToInt32(dict["connect_enable"]);
		
		data.members = new SIM_AllianceMember.Member[cnt_d];
		
		for( int i=0; i<cnt_d; ++i )
		{
			Dictionary<string, object> member = members[i] as Dictionary<string, object>;
			this.Parse( member, out data.members[i] );
		}
	}
}
