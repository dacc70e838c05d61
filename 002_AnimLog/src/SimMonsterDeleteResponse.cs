using System.Collections.Generic;

/// <summary>
/// Reply of MonsterDelete.do; only the result code matters.
/// </summary>
public class SimMonsterDeleteResponse : CIResponse
{
	public SimMonsterDeleteResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
	}
};
