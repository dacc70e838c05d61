/*
 * Turns a battle detail reply into a SIM_ReportBattleDetail held in data. Parse first checks the
 * result code, then reads the main report and its neighbours through SimReportListResponse's
 * static Parse. The texts come through ServerUtility, and each commander and monster slot goes
 * through the two private builders. getObject fetches every nested object, so each builder gets
 * either a dictionary or null.
 */
using System;
using System.Collections.Generic;

public class SimReportBattleDetailResponse : CIResponse
{
	public SIM_ReportBattleDetail data;

	public SimReportBattleDetailResponse()
	{
		// Callers get a non-null detail before any reply is read, and it stays that way when the
		// reply carries an error code.
		this.data = new SIM_ReportBattleDetail();
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// Reads the detail reply. battle_script, result and telop are kept as the text the server
	/// sent (a missing one reads as empty); a missing commander or monster slot is left empty
	/// (id 0) so the stage places nothing there; prev_report and next_report stay null when
	/// absent.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		if (ServerUtility.CheckResultCode(dict, this) != ServerConst.COMPLETE_CODE)
		{
			// On a failed code nothing from dict is read and data keeps what it held.
			return;
		}

		// A new instance on each call keeps fields of an earlier reply out of this one.
		data = new SIM_ReportBattleDetail();
		// A missing "report" passes null, and the static Parse then builds an empty report, so
		// data.report is never null here.
		SimReportListResponse.Parse(getObject(dict, "report"), out data.report);
		data.page = ServerUtility.ToInt32(dict, "page", 0);
		Dictionary<string, object> prev = getObject(dict, "prev_report");
		if (prev != null)
		{
			// The static Parse always assigns its out value, so calling it only when the object
			// exists is what leaves prev_report null otherwise.
			SimReportListResponse.Parse(prev, out data.prev_report);
		}
		Dictionary<string, object> next = getObject(dict, "next_report");
		if (next != null)
		{
			SimReportListResponse.Parse(next, out data.next_report);
		}
		data.battle_script = ServerUtility.ToString(dict, "battle_script", string.Empty);
		data.result = ServerUtility.ToString(dict, "result", string.Empty);
		data.telop = ServerUtility.ToString(dict, "telop", string.Empty);

		data.comm_a = parseCommander(getObject(dict, "comm_a"));
		data.comm_d = parseCommander(getObject(dict, "comm_d"));
		// Six slots a side, 0 to 5, each read by its fixed key.
		data.mons_a0 = parseMonster(getObject(dict, "mons_a0"));
		data.mons_a1 = parseMonster(getObject(dict, "mons_a1"));
		data.mons_a2 = parseMonster(getObject(dict, "mons_a2"));
		data.mons_a3 = parseMonster(getObject(dict, "mons_a3"));
		data.mons_a4 = parseMonster(getObject(dict, "mons_a4"));
		data.mons_a5 = parseMonster(getObject(dict, "mons_a5"));
		data.mons_d0 = parseMonster(getObject(dict, "mons_d0"));
		data.mons_d1 = parseMonster(getObject(dict, "mons_d1"));
		data.mons_d2 = parseMonster(getObject(dict, "mons_d2"));
		data.mons_d3 = parseMonster(getObject(dict, "mons_d3"));
		data.mons_d4 = parseMonster(getObject(dict, "mons_d4"));
		data.mons_d5 = parseMonster(getObject(dict, "mons_d5"));
	}

	private static SIM_ReportBattleDetail.SIM_BattleCommander parseCommander(Dictionary<string, object> src)
	{
		SIM_ReportBattleDetail.SIM_BattleCommander cmd = new SIM_ReportBattleDetail.SIM_BattleCommander();
		cmd.id			= ServerUtility.ToInt32(src, "id", 0);
		cmd.name		= ServerUtility.ToString(src, "name", string.Empty);
		cmd.lev_before	= ServerUtility.ToInt32(src, "lev_before", 0);
		cmd.lev_after	= ServerUtility.ToInt32(src, "lev_after", 0);
		cmd.awake_exp	= ServerUtility.ToInt32(src, "awake_exp", 0);
		return cmd;
	}

	private static SIM_ReportBattleDetail.SIM_BattleMonster parseMonster(Dictionary<string, object> src)
	{
		SIM_ReportBattleDetail.SIM_BattleMonster mns = new SIM_ReportBattleDetail.SIM_BattleMonster();
		mns.id				= ServerUtility.ToInt32(src, "id", 0);
		mns.hc_before		= ServerUtility.ToInt32(src, "hc_before", 0);
		mns.hc_after		= ServerUtility.ToInt32(src, "hc_after", 0);
		mns.lev_before		= ServerUtility.ToInt32(src, "lev_before", 0);
		mns.lev_after		= ServerUtility.ToInt32(src, "lev_after", 0);
		mns.lev_awake		= ServerUtility.ToInt32(src, "lev_awake", 0);
		mns.stamina			= ServerUtility.ToInt32(src, "stamina", 0);
		mns.edition_type	= ServerUtility.ToInt32(src, "edition_type", 0);
		mns.posmask			= ServerUtility.ToInt32(src, "posmask", 0);
		return mns;
	}

	private static Dictionary<string, object> getObject(Dictionary<string, object> src, string key)
	{
		object obj;
		// The as cast also turns a value that is not an object into null, so a number under
		// "comm_a" reads like a missing slot.
		if (src == null || !src.TryGetValue(key, out obj)) return null;
		return obj as Dictionary<string, object>;
	}
};
