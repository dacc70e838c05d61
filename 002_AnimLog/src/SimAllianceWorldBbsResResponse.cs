/*
 * Response for a board request: the constructor clears res_code and error, and Parse always
 * returns true without reading its input.
 */
using System.Collections.Generic;

public class SimAllianceWorldBbsResResponse : CIResponse
{
	public SimAllianceWorldBbsResResponse ()
	{
		res_code = 0;
		error = string.Empty;
	}

	public bool Parse( Dictionary<string, object> dict )
	{
		return( true );
	}
};
