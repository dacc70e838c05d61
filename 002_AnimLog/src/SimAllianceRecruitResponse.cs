/*
 * Parses the recruit response by storing the required recruit_flg key in a new
 * SIM_AllianceRecruit; a missing key throws.
 */
using System;
using System.Collections.Generic;

public class SimAllianceRecruitResponse : CIResponse
{
	public SIM_AllianceRecruit data;
	
	public SimAllianceRecruitResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceRecruit();
		data.recruit_flg = Convert.ToInt32(dict["recruit_flg"]);
	}
}
