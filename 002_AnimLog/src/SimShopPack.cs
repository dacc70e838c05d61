/*
 * Converts server dictionaries into shop pack records. The SIM_ShopPack overload reads three
 * parallel slot groups, g1 to g3, along with pack status and display text. It fills defaults for
 * optional keys and calls the HighLow overload when a nested "high_low" object is present. Both
 * overloads turn a relative duration into an absolute time by adding
 * ServerWebAccessMain.CurrentTime at parse time. Required keys are indexed directly, so a missing
 * one throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

public class SimShopPack
{
	/// <summary>
	/// Reads a high/low sub-record; every key in it is required.
	/// </summary>
	public static void Parse(Dictionary<string, object> dict, out SIM_ShopPack.HighLow data)
	{
		data = new SIM_ShopPack.HighLow();
		data.win_num = Convert.ToInt32(dict["win_num"]);
		data.base_cost = Convert.ToInt32(dict["base_cost"]);
		data.next_prize_num = Convert.ToInt32(dict["next_prize_num"]);

		data.t_bonus_tm = Convert.ToInt32(dict["t_bonus_tm"]);
		data.t_over_cp = Convert.ToInt32(dict["t_over_cp"]);
		data.t_over_button_name = Convert.ToString(dict["t_over_button_name"]);
		// Stores the bonus deadline as an absolute time: with CurrentTime 1000 and t_bonus_tm 60,
		// t_bonus_tm_c becomes 1060.
		data.t_bonus_tm_c = ServerWebAccessMain.CurrentTime + data.t_bonus_tm;
	}

	public static void Parse(Dictionary<string, object> dict, out SIM_ShopPack data)
	{
		data = new SIM_ShopPack();
		data.id = Convert.ToInt32(dict["id"]);
		data.level = Convert.ToInt32(dict["level"]);
		data.g1_type = Convert.ToInt32(dict["g1_type"]);
		data.g1_ticket_type = Convert.ToInt32(dict["g1_ticket_type"]);
		data.g1_point_base = Convert.ToInt32(dict["g1_point_base"]);
		data.g1_point = Convert.ToInt32(dict["g1_point"]);
		data.g1_point_sub = Convert.ToInt32(dict["g1_point_sub"]);
		data.g1_multi_num = Convert.ToInt32(dict["g1_multi_num"]);
		// An absent card count defaults to 1; g2 and g3 follow the same rule.
		data.g1_card_num = (dict.ContainsKey("g1_card_num")) ? Convert.ToInt32(dict["g1_card_num"]) : 1;
		data.g1_button_name = Convert.ToString(dict["g1_button_name"]);
		// An absent ticket name falls back to the button name read on the line above, so that line
		// must run first.
		data.g1_ticket_name = (dict.ContainsKey("g1_ticket_name")) ? Convert.ToString(dict["g1_ticket_name"]) : data.g1_button_name;
		data.g1_ticket_num = Convert.ToInt32(dict["g1_ticket_num"]);
		data.g2_type = Convert.ToInt32(dict["g2_type"]);
		data.g2_ticket_type = Convert.ToInt32(dict["g2_ticket_type"]);
		data.g2_point_base = Convert.ToInt32(dict["g2_point_base"]);
		data.g2_point = Convert.ToInt32(dict["g2_point"]);
		data.g2_point_sub = Convert.ToInt32(dict["g2_point_sub"]);
		data.g2_multi_num = Convert.ToInt32(dict["g2_multi_num"]);
		data.g2_card_num = (dict.ContainsKey("g2_card_num")) ? Convert.ToInt32(dict["g2_card_num"]) : 1;
		data.g2_button_name = Convert.ToString(dict["g2_button_name"]);
		data.g2_ticket_name = (dict.ContainsKey("g2_ticket_name")) ? Convert.ToString(dict["g2_ticket_name"]) : data.g2_button_name;
		data.g2_ticket_num = Convert.ToInt32(dict["g2_ticket_num"]);
		data.g3_type = Convert.ToInt32(dict["g3_type"]);
		data.g3_ticket_type = Convert.ToInt32(dict["g3_ticket_type"]);
		data.g3_point_base = Convert.ToInt32(dict["g3_point_base"]);
		data.g3_point = Convert.ToInt32(dict["g3_point"]);
		data.g3_point_sub = Convert.ToInt32(dict["g3_point_sub"]);
		data.g3_multi_num = Convert.ToInt32(dict["g3_multi_num"]);
		data.g3_card_num = (dict.ContainsKey("g3_card_num")) ? Convert.ToInt32(dict["g3_card_num"]) : 1;
		data.g3_button_name = Convert.ToString(dict["g3_button_name"]);
		data.g3_ticket_name = (dict.ContainsKey("g3_ticket_name")) ? Convert.ToString(dict["g3_ticket_name"]): data.g3_button_name;
		data.g3_ticket_num = Convert.ToInt32(dict["g3_ticket_num"]);
		data.status = Convert.ToInt32(dict["status"]);
		data.ticket_num = Convert.ToInt32(dict["ticket_num"]);
		data.is_ticket_only = Convert.ToInt32(dict["is_ticket_only"]);
		data.message = Convert.ToString(dict["message"]);
		data.name = Convert.ToString(dict["name"]);
		data.image = Convert.ToString(dict["image"]);
		// Optional keys from here on default to empty or zero instead of throwing.
		data.term_message = (dict.ContainsKey("term_message")) ? Convert.ToString(dict["term_message"]) : string.Empty;
		data.is_box = (dict.ContainsKey("is_box")) ? Convert.ToInt32(dict["is_box"]) : 0;
		data.is_boss = (dict.ContainsKey("is_boss")) ? Convert.ToInt32(dict["is_boss"]) : 0;
		data.mode_tm = (dict.ContainsKey("mode_tm")) ? Convert.ToInt64(dict["mode_tm"]) : 0;
		// With no mode_tm, the duration is 0, so mode_tm_c equals the current time.
		data.mode_tm_c = ServerWebAccessMain.CurrentTime + data.mode_tm;
		if (dict.ContainsKey("high_low"))
		{
			Dictionary<string, object> temp = dict["high_low"] as Dictionary<string, object>;
			// A "high_low" value that is not a dictionary becomes null here, and the nested Parse
			// then throws NullReferenceException on its first lookup.
			Parse(temp, out data.high_low);
		}
		else
		{
			// Callers can test high_low against null to tell whether the key was sent.
			data.high_low = null;
		}
		data.is_selection = (dict.ContainsKey("is_selection")) ? Convert.ToInt32(dict["is_selection"]) : 0;
		data.is_rate_view = (dict.ContainsKey("is_rate_view")) ? Convert.ToInt32(dict["is_rate_view"]) : 0;
	}
};
