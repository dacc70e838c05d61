using System;
using System.Collections.Generic;

/// <summary>
/// The commander awakening menu (commander_awake_list): the player's CP and DP, the awake items
/// owned per rarity and, per commander unique id, what awakening costs.
/// </summary>
public class SIM_CommanderAwakeList
{
	/// <summary>
	/// Awake item kinds, one per commander rarity (the rarity is the index).
	/// </summary>
	public enum AWAKE_ITEM_TYPE
	{
		C,		// コモン
		UC,		// アンコモン
		R,		// レア
		SR,		// Sレア
		MAX,
	}

	public int									user_cp;			// 所持CP
	public int									user_dp;			// 所持DP
	public int[]								awake_item			= new int[(int)AWAKE_ITEM_TYPE.MAX];	// 所持覚醒アイテム数 (AWAKE_ITEM_TYPE順)
	public Dictionary<long, SIM_CommanderAwake>	commanders_awake	= new Dictionary<long, SIM_CommanderAwake>();	// 将軍ごとの覚醒情報

	/// <summary>
	/// Reads user_cp, user_dp, awake_item (one count per AWAKE_ITEM_TYPE) and commanders_awake,
	/// a list whose entries carry u_id and the prices. Missing keys leave the defaults (0, no
	/// commanders).
	/// </summary>
	public SIM_CommanderAwakeList(Dictionary<string, object> _json)
	{
		user_cp = ServerUtility.ToInt32(_json, "user_cp", 0);
		user_dp = ServerUtility.ToInt32(_json, "user_dp", 0);

		List<object> items = (_json != null && _json.ContainsKey("awake_item")) ? _json["awake_item"] as List<object> : null;
		if (items != null) {
			for (int i = 0; i < items.Count && i < awake_item.Length; ++i) {
				awake_item[i] = Convert.ToInt32(items[i]);
			}
		}

		List<object> list = (_json != null && _json.ContainsKey("commanders_awake")) ? _json["commanders_awake"] as List<object> : null;
		if (list != null) {
			foreach (object o in list) {
				Dictionary<string, object> dict = o as Dictionary<string, object>;
				if (dict == null) continue;
				SIM_CommanderAwake awake = new SIM_CommanderAwake();
				awake.cp			= ServerUtility.ToInt32(dict, "cp", 0);
				awake.dp			= ServerUtility.ToInt32(dict, "dp", 0);
				awake.rate_cp		= ServerUtility.ToInt32(dict, "rate_cp", 0);
				awake.rate_dp		= ServerUtility.ToInt32(dict, "rate_dp", 0);
				awake.can_retry_cp	= ServerUtility.ToInt32(dict, "can_retry_cp", 0) != 0;
				awake.retry_cp		= ServerUtility.ToInt32(dict, "retry_cp", 0);
				commanders_awake[ServerUtility.ToInt64(dict, "u_id", -1)] = awake;
			}
		}
	}

	/// <summary>
	/// The commander with the given unique id from the reply's "commanders" list, or null when it
	/// is not there.
	/// </summary>
	public static SIM_Commander Get_SIM_Commander(Dictionary<string, object> _json, long _unique_id)
	{
		List<object> list = (_json != null && _json.ContainsKey("commanders")) ? _json["commanders"] as List<object> : null;
		if (list == null) {
			return null;
		}
		foreach (object o in list) {
			SIM_Commander commander;
			ServerUtility.Parse_SIM_Commander(o, out commander);
			if (commander != null && commander.uniqData != null && commander.uniqData.u_id == _unique_id) {
				return commander;
			}
		}
		return null;
	}
}
