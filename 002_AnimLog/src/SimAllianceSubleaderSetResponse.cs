/*
 * Response for the subleader set request; Parse ignores its dictionary and always returns true.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceSubleaderSetResponse : CIResponse
{
	public SimAllianceSubleaderSetResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public bool Parse(Dictionary<string, object> dict)
	{
		return true;
	}
}
