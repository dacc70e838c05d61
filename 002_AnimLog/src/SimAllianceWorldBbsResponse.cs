/*
 * Parses the world BBS response into a SIM_AllianceWorldBbs. It reads an optional is_leader flag,
 * then sizes the threads array from the list and fills one Thread per entry through the
 * out-parameter overload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceWorldBbsResponse : CIResponse
{
	public SIM_AllianceWorldBbs data;
	
	public SimAllianceWorldBbsResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}
	
	/// <summary>
	/// All eight keys are required; update_tm and create_tm are read as 64-bit integers, and a null
	/// entry throws on the first lookup.
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceWorldBbs.Thread threads)
	{
		threads = new SIM_AllianceWorldBbs.Thread();
	
		threads.thread_id			= Convert.ToInt32(dict["thread_id"]);	
		threads.subject				= Convert.ToString(dict["subject"]);
		threads.response_count		= Convert.ToInt32(dict["response_count"]);
		threads.update_tm			= Convert.ToInt64(dict["update_tm"]);
		threads.update_user_name	= Convert.ToString(dict["update_user_name"]);
		threads.create_tm			= Convert.ToInt64(dict["create_tm"]);
		threads.create_user_name	= Convert.ToString(dict["create_user_name"]);
		threads.del_enable_flg		= Convert.ToInt32(dict["del_enable_flg"]);
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceWorldBbs();
		
		// When is_leader is absent, the field keeps its default value of 0.
		if (dict.ContainsKey("is_leader"))
		{
			data.is_leader = Convert.ToInt32(dict["is_leader"]);
		}

		List<object> threadss = dict["threads"] as List<object>;
		// The threads key is required; an empty list gives a zero-length array, and each slot is
		// filled in place through out.
		int cnt_d = threadss.Count;
		
		data.threads = new SIM_AllianceWorldBbs.Thread[cnt_d];
		
		for( int i=0; i<cnt_d; ++i )
		{
			Dictionary<string, object> thread = threadss[i] as Dictionary<string, object>;
			this.Parse( thread, out data.threads[i] );
		}
	}
}
