/*
 * Requests the exam duel list, holds its parsed result and formats rank labels. callDelegate posts
 * an optional page to ExamDuelList.do. SimArenaExamListResponse.Parse fills a SIM_ArenaExamList
 * and, when present, one SIM_ExamMonster per exam_monsters entry. The static helpers split a level
 * at 10: values of 10 or more are stage levels numbered upward from 1, and lower values count down
 * toward 1. Rank and RankWithHeader pick an MLTable template by that split and insert the number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shop;

  
public class SimArenaExamList
{
    public SimArenaExamList()
    {
    }
  
    /*==========================================================================================
    	call 
    ==========================================================================================*/
  public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int page)
  {
  string url = ServerComWork.stBaseURL + "ExamDuelList.do";
  WWWForm form = new WWWForm();
  // A page of 0 or less sends an empty form.
  if (page > 0)
    form.AddField("page", page);

  ServerWebRequest handle = new ServerWebRequest(
    url,
    form,
    ServerComWork.hsHeader,
    dlgt,
    ServerConst.RESPONSE_TYPE.SimArenaExamList,
    isTerminator);

  return handle;
  }

}

  
/// <summary>
/// One page of the exam list. exam_monsters stays null when the response has no such key.
/// </summary>
public class SIM_ArenaExamList
{
    public int is_regist;		// 出場判定 [ 0:出場可能 1:CP不足 2:登録終了 ]
    public long reload_tm;		// 自動更新タイマー
    public int page;		// 現在のページ
    public int page_max;		// ページ最大数
    public int remain;		// 残数
    public int cp;		// CP
    public int cp_cost;		// 参戦CP
    public int cp_remain;		// 現在CP
    public int rank;		// ランク
    public string recover_tm;		// 回復時間(HH:MM:SS)
    public long server_tm;		// サーバー時刻(msec)
    
    /// <summary>
    /// One entry per element of the response's exam_monsters list, in the same order.
    /// </summary>
    public SIM_ExamMonster[] exam_monsters;
    /*==========================================================================================
    	Experiment Monster 
    ==========================================================================================*/
    public class SIM_ExamMonster
	{
		public long uniq_id;		// モンスターユニークID
		public int commander_id;		// 指揮官ID
		public string commander_name;		// 指揮官名
		public int level;		// 順位
		public int type;		// 勝敗数 [ 0:understand 1:victory 2:defeat ]
		public int result;		// 状況 [ 0:疑似体験 1:その他 ]
		public string[] prize;		// 戦果内容
		public string exam_name;		// 疑似体験名
		public string text;		// メッセージ
		public string advice;		// アドバイス
    }

    public SIM_ArenaExamList()
    {
    }

    /*==========================================================================================
    	ステージランクかどうか 
    ==========================================================================================*/
    static public bool IsStage( int level )
    {
        // For example, 10 and 15 are stage levels, and 9 is not.
        return 10 <= level;
    }
            
    /*==========================================================================================
    	数値  
    ==========================================================================================*/
    static public int LevelNum( int level )
    {
        if( IsStage( level ))
        {
            // Stage levels count from 1: level 10 gives 1 and level 12 gives 3.
            return level - 10 + 1;
        }
        else
        {
            // Lower levels count down: 9 gives 1, 7 gives 3, 0 gives 10, and a negative level such
            // as -2 gives 12.
            return 10 - level;
        }
    }

    /*==========================================================================================
    	ランク 
    ==========================================================================================*/
    static public string Rank( int rank )
    {
        // v is the display number from LevelNum. It is 3 for both level 7 and level 12, so the
        // branch below is what tells them apart.
        int v = LevelNum( rank );
        
        ushort idx;        
        if( IsStage( rank ))
        {
            // The first stage level, level 10, returns a fixed string with no number in it.
            if( v == 1 )
            {
                return MLTable.GetString((ushort)2170);
            }
            else
            {
                // Other stage levels, and all lower levels below, use a template whose [VALUE_01]
                // placeholder is replaced by v.
                idx = 2158;
            }
        }
        else
        {
            idx = 2157;
        }
        
        string str = MLTable.GetString(idx);
        // Only the [VALUE_01] token is replaced. A template without it is returned unchanged.
        return str.Replace( "[VALUE_01]", v.ToString());
    }

    /*==========================================================================================
    	ヘッダー 
    ==========================================================================================*/
    static public string RankWithHeader( int rank )
    {
        // Same split as Rank, but it reads a different set of MLTable entries for the header form.
        int v = LevelNum( rank );
        
        ushort idx;        
        if( IsStage( rank ))
        {
            if( v == 1 )
            {
                // Level 10 again gets a fixed string instead of a numbered template.
                return MLTable.GetString((ushort)2172);
            }
            else
            {
                idx = 2153;
            }
        }
        else
        {
            idx = 2152;
        }
        
        string str = MLTable.GetString(idx);
        return str.Replace( "[VALUE_01]", v.ToString());
    }
}

  
public class SimArenaExamListResponse : CIResponse
{
    public SIM_ArenaExamList data;
    /// <summary>
    /// Starts with res_code 0 and an empty error, as the other response types in this set do.
    /// </summary>
    public SimArenaExamListResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict, out SIM_ArenaExamList.SIM_ExamMonster monster)
    {
        // Builds a new monster on each call and reads every scalar key. A missing key throws
        // KeyNotFoundException.
        monster = new SIM_ArenaExamList.SIM_ExamMonster();
        monster.uniq_id = Convert.ToInt64(dict["uniq_id"]);
        monster.commander_id = Convert.ToInt32(dict["commander_id"]);
        monster.commander_name = Convert.ToString(dict["commander_name"]);
        monster.level = Convert.ToInt32(dict["level"]);
        monster.type = Convert.ToInt32(dict["type"]);
        monster.result = Convert.ToInt32(dict["result"]);
        
		// 獲得物
		List<object> prizeList = dict["prize"] as List<object>;
		// The prize key must hold a list. Its items are converted to strings in order, so [3, "x"]
		// becomes {"3", "x"}.
		monster.prize = new string[prizeList.Count];
		for (int k = 0; k < prizeList.Count; ++k)
		{
			monster.prize[k] = Convert.ToString(prizeList[k]);
		}
        monster.exam_name = Convert.ToString(dict["exam_name"]);
        monster.text = Convert.ToString(dict["text"]);
        monster.advice = Convert.ToString(dict["advice"]);
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict)
    {
        // Every call replaces data with a fresh object, so a parse that throws partway leaves a
        // partly filled result.
        data = new SIM_ArenaExamList();
        data.is_regist = Convert.ToInt32(dict["is_regist"]);
        data.reload_tm = Convert.ToInt64(dict["reload_tm"]);
        data.page = Convert.ToInt32(dict["page"]);
        data.page_max = Convert.ToInt32(dict["page_max"]);
        data.remain = Convert.ToInt32(dict["remain"]);
        data.cp = Convert.ToInt32(dict["cp"]);
        data.cp_cost = Convert.ToInt32(dict["cp_cost"]);
        data.cp_remain = Convert.ToInt32(dict["cp_remain"]);
        data.rank = Convert.ToInt32(dict["rank"]);
        data.recover_tm = Convert.ToString(dict["recover_tm"]);
        data.server_tm = Convert.ToInt64(dict["server_tm"]);
        
		// 疑似体験モンスター
        if (dict.ContainsKey("exam_monsters"))
        {
            // Only reached when the key exists. Each element is parsed by the overload above into
            // the array slot with the same index.
            List<object> exam_monstersList = dict["exam_monsters"] as List<object>;
            data.exam_monsters = new SIM_ArenaExamList.SIM_ExamMonster[exam_monstersList.Count];
            for (int i = 0; i < exam_monstersList.Count; ++i)
            {
                var obj = exam_monstersList[i] as Dictionary<string, object>;
                this.Parse(obj, out data.exam_monsters[i]);
            }
        }
	}
}
