/*
 * Turns a gacha execution reply into SIM_ShopPackGachaExec. Parse reads the header counters, then
 * the prize entries through ParseArray. Next it reads the optional boss, high_low and arithmetic
 * sub-objects through their helpers, leaving each null when its key is absent. Last come resource
 * data, next_multi_num and an optional telop list. The helpers fill objects that Parse has already
 * allocated and passes by ref.
 */
using System;
using System.Collections.Generic;

public class SimShopPackGachaExecResponse : CIResponse
{
	public enum PRIZE_TYPE
	{
		PRIZE_TYPE_MONSTER = 100,	//	獲得したモンスター
		PRIZE_TYPE_ITEM = 200,		//	獲得したアイテム
	}

	public SIM_ShopPackGachaExec data;

	public SimShopPackGachaExecResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// Reads one prize entry. prize_type, prize_id and add_u_id are required, while the damage and
	/// effect values default to 0.
	/// </summary>
	public static void ParseArray(Dictionary<string, object> dict, ref SIM_ShopPackGachaExec.Array array)
	{
		array.prize_type = Convert.ToInt32(dict["prize_type"]);
		array.prize_id = Convert.ToInt32(dict["prize_id"]);
		array.add_u_id = Convert.ToInt32(dict["add_u_id"]);

		// Only monster prizes carry a nested "monster" object; item prizes leave array.monster
		// untouched.
		if (array.prize_type == (int)PRIZE_TYPE.PRIZE_TYPE_MONSTER)
		{
			//	獲得したモンスター
			Dictionary<string, object> m = dict["monster"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(m, out array.monster);
		}

		array.damage_base = (dict.ContainsKey("damage_base"))? Convert.ToInt32(dict["damage_base"]) : 0;
		array.effect = (dict.ContainsKey("effect"))? Convert.ToInt32(dict["effect"]) : 0;
		array.effect_mul = (dict.ContainsKey("effect_mul"))? Convert.ToInt32(dict["effect_mul"]) : 0;
		array.damage = (dict.ContainsKey("damage"))? Convert.ToInt32(dict["damage"]) : 0;
	}

	/// <summary>
	/// Fills only telop; without a "telop" key the arithmetic object stays as constructed.
	/// </summary>
	public static void ParseArithmetic(Dictionary<string, object> dict, ref SIM_ShopPackGachaExec.Arithmetic arithmetic)
	{
		if (dict.ContainsKey("telop"))
		{
			List<System.Object> telop_list = dict["telop"] as List<System.Object>;
			arithmetic.telop = new string[telop_list.Count];
			for (int i = 0; i < telop_list.Count; i++)
			{
				string item = telop_list[i] as string;
				arithmetic.telop[i] = item;
			}
		}
	}

	public static void ParseHighLow(Dictionary<string, object> dict, ref SIM_ShopPackGachaExec.HighLow high_low)
	{
		high_low.t_bonus_tm = Convert.ToInt64(dict["t_bonus_tm"]);
		// Bonus deadline as an absolute time: CurrentTime 500 plus t_bonus_tm 30 gives 530.
		high_low.t_bonus_tm_c = ServerWebAccessMain.CurrentTime + high_low.t_bonus_tm;

		if (dict.ContainsKey("telop"))
		{
			List<System.Object> telop_list = dict["telop"] as List<System.Object>;
			high_low.telop = new string[telop_list.Count];
			for (int i = 0; i < telop_list.Count; i++)
			{
				string item = telop_list[i] as string;
				high_low.telop[i] = item;
			}
		}
		high_low.is_change = Convert.ToInt32(dict["is_change"]);
		// The bonus message and annotation are required only when is_change is nonzero; otherwise
		// they are neither read nor set.
		if (high_low.is_change != 0)
		{
			high_low.t_bonus_msg = Convert.ToString(dict["t_bonus_msg"]);
			high_low.t_bonus_annotation = Convert.ToString(dict["t_bonus_annotation"]);
		}
	}

	public static void ParseBoss(Dictionary<string, object> dict, ref SIM_ShopPackGachaExec.Boss boss)
	{
		boss.m_id = Convert.ToInt32(dict["m_id"]);
		// A missing t_id is recorded as -1.
		boss.t_id = (dict.ContainsKey("t_id"))? Convert.ToInt32(dict["t_id"]) : -1;
		boss.hp = Convert.ToInt32(dict["hp"]);
		boss.hp_max = Convert.ToInt32(dict["hp_max"]);
		boss.mode_exec = Convert.ToInt32(dict["mode_exec"]);
		boss.mode_result = Convert.ToInt32(dict["mode_result"]);
		boss.mode_tm = Convert.ToInt64(dict["mode_tm"]);
		if (dict.ContainsKey("telop"))
		{
			List<System.Object> telop_list = dict["telop"] as List<System.Object>;
			boss.telop = new string[telop_list.Count];
			for (int i = 0; i < telop_list.Count; i++)
			{
				string item = telop_list[i] as string;
				boss.telop[i] = item;
			}
		}
		boss.is_change = Convert.ToInt32(dict["is_change"]);
		// The mode message and annotation follow the same rule as in ParseHighLow and are read
		// only when is_change is nonzero.
		if (boss.is_change != 0)
		{
			boss.mode_msg = Convert.ToString(dict["mode_msg"]);
			boss.mode_annotation = Convert.ToString(dict["mode_annotation"]);
		}

		// mode_tm_c is the absolute end of the mode duration, computed from the required mode_tm
		// read above.
		boss.mode_tm_c = ServerWebAccessMain.CurrentTime + boss.mode_tm;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ShopPackGachaExec();
		// A missing actplay_level becomes -1, while id, the monster counts and ticket_num are
		// required.
		data.actplay_level = (dict.ContainsKey("actplay_level"))? Convert.ToInt32(dict["actplay_level"]) : -1;
		data.id = Convert.ToInt32(dict["id"]);
		data.monster_now = Convert.ToInt32(dict["monster_now"]);
		data.monster_max = Convert.ToInt32(dict["monster_max"]);
		data.ticket_num = Convert.ToInt32(dict["ticket_num"]);

		// When an "array" list is present, each of its elements is parsed as one prize entry.
		if (dict.ContainsKey("array"))
		{
			List<System.Object> array_list = dict["array"] as List<System.Object>;
			data.array = new SIM_ShopPackGachaExec.Array[array_list.Count];
			for (int i = 0; i < array_list.Count; i++)
			{
				Dictionary<string, object> dict1 = array_list[i] as Dictionary<string, object>;
				data.array[i] = new SIM_ShopPackGachaExec.Array();
				ParseArray(dict1, ref data.array[i]);
			}
		}
		else
		{
			// Without "array", the prize fields sit at the top level of the reply, so the whole
			// dictionary is parsed as one entry and data.array has exactly one element.
			data.array = new SIM_ShopPackGachaExec.Array[1];
			data.array[0] = new SIM_ShopPackGachaExec.Array();
			ParseArray(dict, ref data.array[0]);
		}

		if (dict.ContainsKey("boss"))
		{
			Dictionary<string, object> boss = dict["boss"] as Dictionary<string, object>;
			// The helper writes into this object's members, so it must be allocated before the
			// call.
			data.boss = new SIM_ShopPackGachaExec.Boss();
			ParseBoss(boss, ref data.boss);
		}
		else
		{
			data.boss = null;
		}

		if (dict.ContainsKey("high_low"))
		{
			Dictionary<string, object> hl = dict["high_low"] as Dictionary<string, object>;
			data.high_low = new SIM_ShopPackGachaExec.HighLow();
			ParseHighLow(hl, ref data.high_low);
		}
		else
		{
			data.high_low = null;
		}

		if (dict.ContainsKey("arithmetic"))
		{
			Dictionary<string, object> arithmetic = dict["arithmetic"] as Dictionary<string, object>;
			data.arithmetic = new SIM_ShopPackGachaExec.Arithmetic();
			ParseArithmetic(arithmetic, ref data.arithmetic);
		}
		else
		{
			data.arithmetic = null;
		}

		//	リソース
		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);

		data.next_multi_num = Convert.ToInt32(dict["next_multi_num"]);

		// An absent top-level telop leaves data.telop unassigned; an element that is not a string
		// becomes null.
		if (dict.ContainsKey("telop"))
		{
			List<System.Object> telop_list = dict["telop"] as List<System.Object>;
			data.telop = new string[telop_list.Count];
			for (int i = 0; i < telop_list.Count; i++)
			{
				string item = telop_list[i] as string;
				data.telop[i] = item;
			}
		}
	}
};
