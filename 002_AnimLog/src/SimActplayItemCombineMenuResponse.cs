using System.Collections.Generic;

/// <summary>
/// Reply of ActplayItemCombineMenu.do; the result code is read here.
/// </summary>
public class SimActplayItemCombineMenuResponse : CIResponse
{
	public SimActplayItemCombineMenuResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
	}
};
