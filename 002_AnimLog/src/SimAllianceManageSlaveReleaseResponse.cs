/*
 * Response for the slave release request; Parse reads nothing and leaves only the base fields set
 * here.
 */
using System.Collections.Generic;

public class SimAllianceManageSlaveReleaseResponse : CIResponse
{
    public SimAllianceManageSlaveReleaseResponse()
    {
        this.res_code = 0;
        this.error = string.Empty;
    }

    public void Parse(Dictionary<string, object> dict)
    {
        return;
    }
}
