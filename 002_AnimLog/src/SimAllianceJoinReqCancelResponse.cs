using System.Collections.Generic;

/// <summary>
/// The cancel reply carries no payload.
/// </summary>
public class SimAllianceJoinReqCancelResponse : CIResponse
{
	public SimAllianceJoinReqCancelResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public bool Parse(Dictionary<string, object> dict)
	{
		return true;
	}
}
