/*
 * Requests the unread-notification counts for the arena modes and parses them. callDelegate posts
 * an empty form to ArenaNoReadNum.do. SimArenaNoReadNumResponse.Parse builds a SIM_ArenaNoReadNum
 * and fills each of its six Info slots only when the matching key is in the response. For each
 * such key it passes the nested dictionary to the Info overload, which reads the two counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shop;

  
public class SimArenaNoReadNum
{
    public SimArenaNoReadNum()
    {
    }
    
    /*==========================================================================================
    	call 
    ==========================================================================================*/
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    {
        string url = ServerComWork.stBaseURL + "ArenaNoReadNum.do";
        // No parameters are posted; the form stays empty.
        WWWForm form = new WWWForm();
        
        ServerWebRequest handle = new ServerWebRequest(
            url,
            form,
            ServerComWork.hsHeader,
            dlgt,
            ServerConst.RESPONSE_TYPE.SimArenaNoReadNum,
            isTerminator);
        
        return handle;
    }

}

  
/// <summary>
/// Holds one Info per mode. A slot stays null when its key was absent, so readers need a null check
/// before using it.
/// </summary>
public class SIM_ArenaNoReadNum
{
    public SIM_ArenaNoReadNum.Info rank_info;
    public SIM_ArenaNoReadNum.Info duel_info;
    public SIM_ArenaNoReadNum.Info free_info;
    public SIM_ArenaNoReadNum.Info exam_info;
    public SIM_ArenaNoReadNum.Info raid_info;
	public SIM_ArenaNoReadNum.Info debrs_info;

	/*==========================================================================================
    	Dest	
    ==========================================================================================*/
    public class Info
    {
        /// <summary>
        /// Both counts are required keys in each nested object; the Info overload reads them
        /// without a presence check.
        /// </summary>
        public int no_read_num_all;		// 未確認通知
        public int no_read_num_atk;		// 攻撃通知
    }

    public SIM_ArenaNoReadNum()
    {
    }
}

  
public class SimArenaNoReadNumResponse : CIResponse
{
    public SIM_ArenaNoReadNum data;
    public SimArenaNoReadNumResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict, out SIM_ArenaNoReadNum.Info info)
    {
        // A new Info is created on every call, so the out slot always receives a fresh object.
        // Both keys must be present.
        info = new SIM_ArenaNoReadNum.Info();
        info.no_read_num_all = Convert.ToInt32(dict["no_read_num_all"]);
        info.no_read_num_atk = Convert.ToInt32(dict["no_read_num_atk"]);
    }
    
    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict)
    {
        // Replaces any earlier data. Keys that are not present below leave their slots null.
        data = new SIM_ArenaNoReadNum();
        
        // Each block tests ContainsKey first. The value must also be a JSON object, because the as
        // cast otherwise hands null to the Info overload.
        if (dict.ContainsKey("rank_info"))
        {
            Dictionary<string, object> _info = dict["rank_info"] as Dictionary<string,object>;
            this.Parse( _info, out data.rank_info );
        }
        
		// 本気決投
        if (dict.ContainsKey("duel_info"))
        {
            Dictionary<string, object> _info = dict["duel_info"] as Dictionary<string,object>;
            this.Parse( _info, out data.duel_info );
        }
        
		// 戦場
        if (dict.ContainsKey("free_info"))
        {
            Dictionary<string, object> _info = dict["free_info"] as Dictionary<string,object>;
            this.Parse( _info, out data.free_info );
        }
        
		// 疑似体験
        if (dict.ContainsKey("exam_info"))
        {
            Dictionary<string, object> _info = dict["exam_info"] as Dictionary<string,object>;
            this.Parse( _info, out data.exam_info );
        }
        
		// レイド
        if (dict.ContainsKey("raid_info"))
        {
            // raid_info uses the same pattern as the other five modes.
            Dictionary<string, object> _info = dict["raid_info"] as Dictionary<string, object>;
            this.Parse(_info, out data.raid_info);
        }

		// デブリ
        if (dict.ContainsKey("debrs_info"))
        {
            Dictionary<string, object> _info = dict["debrs_info"] as Dictionary<string,object>;
            this.Parse( _info, out data.debrs_info );
        }
	}
}
