using UnityEngine;

public class SIM_AllianceBbsWarLog
{
    /// <summary>
    /// 内部用ID
    /// </summary>
	public long id;
    /// <summary>
    /// Timestamp Unix Time
    /// </summary>
	public long timestamp;
    /// <summary>
    /// 要約のサマリー
    /// </summary>
    public string message;
    
	public SIM_AllianceBbsWarLog ()
	{
	}
};

/// <summary>
/// One page of war logs; page_current is 1-based as sent by the server.
/// </summary>
public class SIM_AllianceBbsWarLogs
{
	public int page_current;
	public int page_max;

	public SIM_AllianceBbsWarLog[] logs;

	public SIM_AllianceBbsWarLogs()
	{
	}
}
