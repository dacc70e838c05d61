using System.Collections.Generic;

/// <summary>
/// Reply of ActplayInventory.do; the result code is read here.
/// </summary>
public class SimActplayInventoryResponse : CIResponse
{
	public SimActplayInventoryResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
	}
};
