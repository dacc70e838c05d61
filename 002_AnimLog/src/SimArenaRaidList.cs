/*
 * Requests a page of the raid arena list and parses it into a SIM_ArenaRaidList. The response's
 * Parse overloads nest. The top-level overload reads the list fields and hands each raid_monsters
 * element to the monster overload. That overload in turn hands each contributions element to the
 * contributor overload. Both nested arrays are optional and stay null when their key is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shop;

  
public class SimArenaRaidList
{
	public SimArenaRaidList()
	{
	}

    /*==========================================================================================
    	call 
    ==========================================================================================*/
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int page)
    {
        string url = ServerComWork.stBaseURL + "RaidArenaDuelList.do";
        WWWForm form = new WWWForm();
        // A page of 0 or less leaves the form empty.
        if (page > 0)
            form.AddField("page", page);
        
        ServerWebRequest handle = new ServerWebRequest(
            url,
            form,
            ServerComWork.hsHeader,
            dlgt,
            ServerConst.RESPONSE_TYPE.SimArenaRaidList,
            isTerminator);
        
        return handle;
    }
}

  
/// <summary>
/// One page of the raid list, plus the CP and raid point values sent with it.
/// </summary>
public class SIM_ArenaRaidList
{
    public int is_regist;		// 出場判定 [ 0:出場可能 1:CP不足 ]
    public long reload_tm;		// 自動更新タイマー
    public int page;		// 現在のページ
    public int page_max;		// ページ最大数
    public int remain;		// 残数
    public int cp;		// CP
    public int cp_cost;		// 参戦CP
    public int cp_remain;		// 現在CP
    public int raid_point;		// 支給ポイント
    public int raid_point_total;		// 累計ポイント
    public string recover_tm;		// 回復時間(HH:MM:SS)
    public long server_tm;		// サーバー時刻(msec)

	/// <summary>
	/// One entry per raid_monsters element, in response order. It is null when the key is absent.
	/// </summary>
	public SIM_RaidMonster[] raid_monsters;

	/*==========================================================================================
	Raidmonster
	==========================================================================================*/
	public class SIM_RaidMonster
	{
		public long uniq_id;		// モンスターユーニックID
		public int boss_id;		// ボスID
		public string boss_name;		// ボス名
		public int level;		// レベル
		public int type;		// ボス種別 [ 0:破壊ボス,999: 旧仕様 ]
		public int is_debris;		// デブリ判定 [ 0:デブリ以外 1:デブリ ]
		public int atk_num;		// 攻撃回数
		public int atk_num_all;		// 最大攻撃回数
		public int monster_num;		// 破壊数
		public int monster_total;		// ボス最大発生数
		public string discovery_user;		// 発見者
		public string feature;		// 特徴
		/// <summary>
		/// Read from the time_limit key as a 64-bit value.
		/// </summary>
		public long time_limit;
		public string contribute_title;		// 貢献度タイトル
		/// <summary>
		/// Null unless the response carries a contributions list.
		/// </summary>
		public SIM_Contributer[] contributions;

		/// <summary>
		/// One row of a monster's contribution ranking, built by the contributor Parse overload.
		/// </summary>
		public class SIM_Contributer
		{
			public int rank;		// 順位 [1~5]
			public string user;		// 指揮官名
			public long num;		// 貢献数
		}
	}
}

  
public class SimArenaRaidListResponse : CIResponse
{
    public SIM_ArenaRaidList data;

    public SimArenaRaidListResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict, out SIM_ArenaRaidList.SIM_RaidMonster.SIM_Contributer contributer)
    {
        // Every call allocates a new contributor. rank, user and num are required keys.
        contributer = new SIM_ArenaRaidList.SIM_RaidMonster.SIM_Contributer();
        contributer.rank = Convert.ToInt32(dict["rank"]);
        contributer.user = Convert.ToString(dict["user"]);
		contributer.num = Convert.ToInt32(dict["num"]);
    }

    public void Parse(Dictionary<string, object> dict, out SIM_ArenaRaidList.SIM_RaidMonster monster)
    {
        // Reads every scalar key of a raid monster. Any missing key throws KeyNotFoundException
        // before contributions are looked at.
        monster = new SIM_ArenaRaidList.SIM_RaidMonster();
        monster.uniq_id = Convert.ToInt64(dict["uniq_id"]);
        monster.boss_id = Convert.ToInt32(dict["boss_id"]);
        monster.boss_name = Convert.ToString(dict["boss_name"]);
        monster.level = Convert.ToInt32(dict["level"]);
        monster.type = Convert.ToInt32(dict["type"]);
        monster.is_debris = Convert.ToInt32(dict["is_debris"]);
        monster.atk_num = Convert.ToInt32(dict["atk_num"]);
        monster.atk_num_all = Convert.ToInt32(dict["atk_num_all"]);
        monster.monster_num = Convert.ToInt32(dict["monster_num"]);
        monster.monster_total = Convert.ToInt32(dict["monster_total"]);
        monster.discovery_user = Convert.ToString(dict["discovery_user"]);
        monster.feature = Convert.ToString(dict["feature"]);
        monster.contribute_title = Convert.ToString(dict["contribute_title"]);
        monster.time_limit = Convert.ToInt64(dict["time_limit"]);

		// Contributions are optional. When they are present, each element fills the slot with the
		// same index.
		if (dict.ContainsKey("contributions")) {
			List<object> contributionsList = dict ["contributions"] as List<object>;
			monster.contributions = new SIM_ArenaRaidList.SIM_RaidMonster.SIM_Contributer[contributionsList.Count];
			for (int i = 0; i < contributionsList.Count; ++i) {
				var objContributor = contributionsList [i] as Dictionary<string, object>;
				this.Parse (objContributor, out monster.contributions[i]);
			}
		}
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict)
    {
        // Replaces data on every call, so a reused response holds only the latest page.
        data = new SIM_ArenaRaidList();
        data.is_regist = Convert.ToInt32(dict["is_regist"]);
        data.reload_tm = Convert.ToInt64(dict["reload_tm"]);
        data.page = Convert.ToInt32(dict["page"]);
        data.page_max = Convert.ToInt32(dict["page_max"]);
        data.remain = Convert.ToInt32(dict["remain"]);
        data.cp = Convert.ToInt32(dict["cp"]);
        data.cp_cost = Convert.ToInt32(dict["cp_cost"]);
        data.cp_remain = Convert.ToInt32(dict["cp_remain"]);
        data.raid_point = Convert.ToInt32(dict["raid_point"]);
        data.raid_point_total = Convert.ToInt32(dict["raid_point_total"]);
        data.recover_tm = Convert.ToString(dict["recover_tm"]);
        data.server_tm = Convert.ToInt64(dict["server_tm"]);
        
		// 出会いモンスター
        if (dict.ContainsKey("raid_monsters"))
        {
            // Runs only when raid_monsters exists. Each element is parsed into the slot with the
            // same index.
            List<object> raid_monstersList = dict["raid_monsters"] as List<object>;
            data.raid_monsters = new SIM_ArenaRaidList.SIM_RaidMonster[raid_monstersList.Count];
            for (int i = 0; i < raid_monstersList.Count; ++i)
            {
                var obj = raid_monstersList[i] as Dictionary<string, object>;
                this.Parse(obj, out data.raid_monsters[i]);
            }
        }
	}
}
