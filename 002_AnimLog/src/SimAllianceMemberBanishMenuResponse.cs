/*
 * Parses the banish menu response by passing the dictionary to the shared AllianceUtility menu
 * parser, which fills data.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceMemberBanishMenuResponse : CIResponse
{
	public SIM_AllianceMemberMenu data;
	
	public SimAllianceMemberBanishMenuResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public void	Parse(Dictionary<string, object> dict)
	{
		AllianceUtility.Parse_SIM_AllianceMenu(dict, out data);
	}
}
