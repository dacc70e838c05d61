/*
 * Reads title, desc and msg from a prize response into a new SIM_ArenaPrize.
 */
using System;
using System.Collections.Generic;

public class SimArenaPrizeResponse : CIResponse
{
    public SIM_ArenaPrize data;
    public SimArenaPrizeResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict)
    {
        // Creates a fresh object on each call. All three keys are required, and a null value
        // becomes an empty string through Convert.ToString.
        data = new SIM_ArenaPrize();
        data.title = Convert.ToString(dict["title"]);
        data.desc = Convert.ToString(dict["desc"]);
        data.msg = Convert.ToString(dict["msg"]);
    }
}
