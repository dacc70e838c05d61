/*
 * Parses the subleader menu response through the same AllianceUtility menu parser that the banish
 * menu response uses, which fills data.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceSubleaderMenuResponse : CIResponse
{
	public SIM_AllianceMemberMenu data;
	
	public SimAllianceSubleaderMenuResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public void	Parse(Dictionary<string, object> dict)
	{
		AllianceUtility.Parse_SIM_AllianceMenu(dict, out data);
	}
}
