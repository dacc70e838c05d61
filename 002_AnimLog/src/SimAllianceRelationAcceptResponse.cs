/*
 * Response for the relation accept request; Parse ignores its dictionary and always returns true.
 */
using System.Collections.Generic;


public class SimAllianceRelationAcceptResponse : CIResponse
{
	public SimAllianceRelationAcceptResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}
	
	public bool Parse(Dictionary<string, object> _dic)
	{
		return true;
	}
}
