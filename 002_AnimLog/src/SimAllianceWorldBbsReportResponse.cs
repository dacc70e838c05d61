/*
 * Response for the report request; Parse ignores its dictionary and returns without reading
 * anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceWorldBbsReportResponse : CIResponse
{
	public SimAllianceWorldBbsReportResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		return;
	}
}
