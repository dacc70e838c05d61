/*
 * Parses an event-arena duel list. The page-list base class reads its part of the JSON first, then
 * this class reads the event flag, rank, win cap, CP values and two titles.
 */
using System;
using System.Collections.Generic;

public class SIM_ArenaEventList : SIM_ArenaPageList<SIM_ArenaEventMonster>
{
    public bool is_custom;		// カスタムフラグ [ 0:なし 1:あり ]
    public int rank;		// ランク
    public int win_max;		// 初期/連勝数上限値
    public int cp_cost;		// 参戦CP
    public int cp_remain;		// 現在CP
    public int cp;		// CP上限値
    public string title1;		// タイトル
    public string title2;		// タイトル
    public SIM_ArenaEventList()
    {
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public override void Parse(Dictionary<string, object> _json)
    {
        // Base fields are read first. Every key below must exist, because the dictionary indexer
        // throws KeyNotFoundException on a missing key.
        base.Parse(_json);

        // Any nonzero value, such as 1, becomes true, and 0 becomes false.
        is_custom = Convert.ToInt32(_json["is_custom"]) != 0;
        rank = Convert.ToInt32(_json["rank"]);
        win_max = Convert.ToInt32(_json["win_max"]);
        cp_cost = Convert.ToInt32(_json["cp_cost"]);
        cp_remain = Convert.ToInt32(_json["cp_remain"]);
        cp = Convert.ToInt32(_json["cp"]);
        title1 = Convert.ToString(_json["title1"]);
        title2 = Convert.ToString(_json["title2"]);
    }
}
