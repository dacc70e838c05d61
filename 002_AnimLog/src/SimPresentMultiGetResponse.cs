using System.Collections.Generic;

/// <summary>
/// Reply of PresentMultiGet.do; only the result code matters (the error message tells the player
/// why a present could not be received).
/// </summary>
public class SimPresentMultiGetResponse : CIResponse
{
	public SimPresentMultiGetResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
	}
};
