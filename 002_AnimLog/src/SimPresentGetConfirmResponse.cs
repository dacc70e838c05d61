using System.Collections.Generic;

/// <summary>
/// Reply of PresentGetConfirm.do; only the result code matters (the error message tells the player
/// why a present could not be received).
/// </summary>
public class SimPresentGetConfirmResponse : CIResponse
{
	public SimPresentGetConfirmResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
	}
};
