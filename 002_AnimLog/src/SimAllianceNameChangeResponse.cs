/*
 * Response for the name change request; Parse reads nothing from the dictionary and always returns
 * true.
 */
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

public class SimAllianceNameChangeResponse : CIResponse
{
	
	public SimAllianceNameChangeResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public bool Parse(Dictionary<string, object> dict)
	{
		return true;
	}
}
