/*
 * Response for the banish request; Parse reads nothing from the dictionary and always returns
 * true.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceMemberBanishExecResponse : CIResponse
{
	public SimAllianceMemberBanishExecResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public bool Parse(Dictionary<string, object> dict)
	{
		return true;
	}
}
