/*
 * Parses a job selection reply into SIM_JobSelectListData, converting each entry of its "jobs"
 * list to an Int32.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SimJobSelectListResponse : CIResponse
{
    public SIM_JobSelectListData data;
    
    public SimJobSelectListResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    
    public void Parse(Dictionary<string, object> dict)
    {
        data = new SIM_JobSelectListData();
        string key = string.Empty;

        // jobs
        key = "jobs";
        // A missing "jobs" key throws KeyNotFoundException. A null or empty list skips the
        // allocation, so data.jobs is not set here.
        List<System.Object> jobs = dict[key] as List<System.Object>;
        if (jobs != null && jobs.Count > 0)
        {
            data.jobs = new Int32[jobs.Count];
            for (int i = 0; i < jobs.Count; i++)
            {
                data.jobs[i] = Convert.ToInt32(jobs[i]);
            }
        }
    }
}
