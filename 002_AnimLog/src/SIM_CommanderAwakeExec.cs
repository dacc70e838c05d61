using System.Collections.Generic;

/// <summary>
/// Result of one awakening (commander_awake_exec). A success carries the whole new awake list,
/// so this is read as one; a failure carries only the currencies and items, the message and,
/// when a retry is offered, its rate and CP.
/// </summary>
public class SIM_CommanderAwakeExec : SIM_CommanderAwakeList
{
	public bool			is_success;			// 成功したか
	public string		result_message;		// 結果のメッセージ
	public bool			can_retry_cp;		// CPでリトライできるか
	public int			retry_rate;			// リトライの成功率
	public int			retry_cp;			// リトライのCP
	public SIM_Telop	telop;				// テロップ

	public SIM_CommanderAwakeExec(Dictionary<string, object> _json) : base(_json)
	{
		is_success		= ServerUtility.ToInt32(_json, "is_success", 0) != 0;
		result_message	= ServerUtility.ToString(_json, "result_message", string.Empty);
		can_retry_cp	= ServerUtility.ToInt32(_json, "can_retry_cp", 0) != 0;
		retry_rate		= ServerUtility.ToInt32(_json, "retry_rate", 0);
		retry_cp		= ServerUtility.ToInt32(_json, "retry_cp", 0);
		ServerUtility.Parse_SIM_TelopData(_json, out telop);
	}
}
