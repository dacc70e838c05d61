/*
 * Sends wood, stone and iron amounts to AllianceDonation.do, and on reply turns the "resource"
 * object into a SIM_ResourceData stored in m_data through ServerUtility.Parse_SIM_ResourceData.
 */
using System;
using System.Collections.Generic;

public class SimAllianceDonate
{
    public
    SimAllianceDonate() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,  int wood, int stone, int iron )
    {
        string _url = ServerComWork.stBaseURL + "AllianceDonation.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "wood", wood );
        form.AddField("stone", stone);
        form.AddField("iron", iron);
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceDonate, isTerminator );
        return web;
    }

}

public class SimAllianceDonateResponse : CIResponse
{
    public SIM_ResourceData m_data;

    public
    SimAllianceDonateResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    public
    bool Parse( Dictionary<string, Object> dict )
    {
        // A null dictionary makes Parse return false and leaves m_data unset. Otherwise a missing
        // "resource" key throws, and a value that is not a dictionary passes null on to the shared
        // parser before true is returned.
        if (dict == null) {
            return false;
        }
        Dictionary<string, Object> sim_data = dict["resource"] as Dictionary<string, Object>;

        ServerUtility.Parse_SIM_ResourceData( sim_data, out m_data );
        return true;
    }
}
