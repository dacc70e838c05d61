/*
 * Parses a free-arena duel list: the base page-list fields, then score and rank.
 */
using System;
using System.Collections.Generic;

public class SIM_ArenaFreeList : SIM_ArenaPageList<SIM_ArenaFreeMonster>
{
    public int score;		// スコア
    public string rank;		// 現在の順位
    public SIM_ArenaFreeList()
    {
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public override void Parse(Dictionary<string, object> _json)
    {
        base.Parse(_json);

        score = Convert.ToInt32(_json["score"]);
        // rank is kept as text, so a numeric JSON value such as 12 becomes "12".
        rank = Convert.ToString(_json["rank"]);
    }
}
