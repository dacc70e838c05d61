/*
 * Builds requests for RuinsList.do and RuinsGetPrize.do and parses their JSON replies into
 * RuinsListResponse and GetPrizeResponse. The callDelegate overloads put form fields on a
 * ServerWebRequest together with the handler to be given the reply; the list screen's handlers
 * call the string-based parsers. Those parsers read res_code and fill m_data only when it is 0.
 * Otherwise they store the server's prepared error message, and any exception is turned into
 * resp.error. RuinsParse reads one list entry and requires every key it names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RuinNetAccessScript : MonoBehaviour 
{
    /// <summary>
    /// m_data starts as an empty object, so it is present even when parsing fails.
    /// </summary>
    public class RuinsListResponse : CIResponse 
    {
        public SIM_RuinsList m_data = new SIM_RuinsList();
    }

    public class GetPrizeResponse : CIResponse
    {
        public SIM_RuinsGetPrize m_data = new SIM_RuinsGetPrize();
    }

	/// <summary>
	/// RuinsList.doへのアクセスメソッド.
	/// <summary>
	/// <param name="type">0:全て 1:自分のみ 2:同盟のみ</param>
	/// <param name="page">ページ番号 指定されたタイプの何ページ目を表示か.</param>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int page)
	{
		string url = ServerComWork.stBaseURL + "RuinsList.do";
		WWWForm form = new WWWForm();  
        // Fields at zero or below are left out: type 0 (all) with page 1 sends only page=1.
        if (type > 0)
        {
            form.AddField("type", Convert.ToString(type));
        }
        if (page > 0)
        {
            form.AddField("page", Convert.ToString(page));
        }
        ServerWebRequest req = new ServerWebRequest(url, form,
			ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimRuinsList,
			isTerminator, null, false);
		return req;
	}

    /// <summary>
    /// RuinsGetPrize.doへのアクセスメソッド.
    /// <summary>
    /// <param name="ruins_id">拠点ID</param>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long ruins_id)
    {
        string url = ServerComWork.stBaseURL + "RuinsGetPrize.do";
        WWWForm form = new WWWForm();
        // A ruins_id of zero or less sends an empty form.
        if (ruins_id > 0)
        {
            form.AddField("ruins_id", Convert.ToString(ruins_id));
        }
        ServerWebRequest req = new ServerWebRequest(url, form,
            ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimRuinsGetPrize,
            isTerminator, null, false);
        return req;
    }

	/// <summary>
	/// RuinsListのパースメソッド.
	/// <summary>
	public static void RuinsListParse(string jstr, RuinsListResponse resp)
	{
		try
		{
            ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
			Dictionary<string, object> upperDepthDict = json.parse();

			// A missing res_code key throws and lands in the catch below.
			int resCode = System.Convert.ToInt32(upperDepthDict["res_code"]);
			if (resCode == 0)
			{
				//
				// Make Class Instance.
				//
                string tag = "type";
                resp.m_data.type = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "page";
                resp.m_data.page = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "page_max";
                resp.m_data.page_max = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "num_all";
                resp.m_data.num_all = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "num_user";
                resp.m_data.num_user = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "num_alliance";
                resp.m_data.num_alliance = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "ruins_list";
                // A ruins_list value that is not a list becomes null here, and reading its Count
                // throws into the catch.
                List<System.Object> ruins_list = upperDepthDict[tag] as List<System.Object>;
                int ruins_max = ruins_list.Count;
                // The array is allocated before its entries are parsed, so an exception at entry i
                // leaves that entry and all later ones null. resp.error is set in that case, and
                // InitList then skips the reply.
                resp.m_data.ruins = new SIM_RuinsList.Ruin[ruins_max];
                for (int i = 0; i < ruins_max; i++)
                {
                    Dictionary<string, object> ruin_param = ruins_list[i] as Dictionary<string, object>;
                    resp.m_data.ruins[i] = new SIM_RuinsList.Ruin();
                    RuinsParse(ruin_param, resp.m_data.ruins[i]);
                }
            }
			else
			{
                const string ERROR_SESSION = "error_msg";
				if (upperDepthDict.ContainsKey(ERROR_SESSION))
				{
                    string err_message = System.Convert.ToString(upperDepthDict["error_msg"]);
                    resp.error = ServerUtility.PrepareErrorMessage(err_message);
				}
			}
			// Reached only when nothing threw, so after a failure res_code keeps the value it
			// already had.
			resp.res_code = resCode;
		}
        catch (System.Exception e) 
		{
            // The exception text becomes resp.error, which callers check alongside res_code.
            Debug.LogWarning ("Exception=" + e);
            if (e!=null)
	            resp.error = e.Message;
            else
                resp.error = null;
		}
        finally{}
        return;
	}

	/// <summary>
	/// Fills m_data from an already-parsed dictionary. It has no try block and never reads
	/// res_code, so a missing key or a wrong type throws to the caller.
	/// </summary>
	public static void RuinsListParse(Dictionary<string, object> dict, RuinsListResponse resp)
	{
		//
		// Make Class Instance.
		//
        string tag = "type";
        resp.m_data.type = Convert.ToInt32(dict[tag]);
        tag = "page";
        resp.m_data.page = Convert.ToInt32(dict[tag]);
        tag = "page_max";
        resp.m_data.page_max = Convert.ToInt32(dict[tag]);
        tag = "num_all";
        resp.m_data.num_all = Convert.ToInt32(dict[tag]);
        tag = "num_user";
        resp.m_data.num_user = Convert.ToInt32(dict[tag]);
        tag = "num_alliance";
        resp.m_data.num_alliance = Convert.ToInt32(dict[tag]);
        tag = "ruins_list";
        List<System.Object> ruins_list = dict[tag] as List<System.Object>;
        int ruins_max = ruins_list.Count;
        resp.m_data.ruins = new SIM_RuinsList.Ruin[ruins_max];
        for (int i = 0; i < ruins_max; i++)
        {
            Dictionary<string, object> ruin_param = ruins_list[i] as Dictionary<string, object>;
            resp.m_data.ruins[i] = new SIM_RuinsList.Ruin();
            RuinsParse(ruin_param, resp.m_data.ruins[i]);
        }
	}

    /// <summary>
    /// RuinsGetPrizeのパースメソッド.
    /// <summary>
    public static void GetPrizeParse(string jstr, GetPrizeResponse resp)
    {
        try
        {
            ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> upperDepthDict = json.parse();

            // Same flow as RuinsListParse: fields are read only when res_code is 0; otherwise the
            // error message is stored.
            int resCode = System.Convert.ToInt32(upperDepthDict["res_code"]);
            if (resCode == 0)
            {
                //
                // Make Class Instance.
                //

                string tag = "ruins_id";
                resp.m_data.ruins_id = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "user_id";
                resp.m_data.user_id = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "level";
                resp.m_data.level = System.Convert.ToInt32(upperDepthDict[tag]);
                tag = "name";
                resp.m_data.name = System.Convert.ToString(upperDepthDict[tag]);
                tag = "prize_str";
                // The list screen shows prize_str with each <BR> turned into a line break.
                resp.m_data.prize_str = System.Convert.ToString(upperDepthDict[tag]);
            }
            else
            {
                const string ERROR_SESSION = "error_msg";
                if (upperDepthDict.ContainsKey(ERROR_SESSION))
                {
                    string err_message = System.Convert.ToString(upperDepthDict["error_msg"]);
                    resp.error = ServerUtility.PrepareErrorMessage(err_message);
                }
            }
            resp.res_code = resCode;
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Exception=" + e);
            if (e != null)
                resp.error = e.Message;
            else
                resp.error = null;
        }
        finally { }
        return;
    }

    /// <summary>
    /// Every listed key must exist; a missing one throws KeyNotFoundException. ruins_id,
    /// discovery_tm and limit_tm are read as 64-bit values, the rest as int or string.
    /// </summary>
    protected static void RuinsParse(Dictionary<string, object> src, SIM_RuinsList.Ruin dst)
    {
        string tag = "ruins_id";
        dst.ruins_id = System.Convert.ToInt64(src[tag]);
        tag = "user_id";
        dst.user_id = System.Convert.ToInt32(src[tag]);
        tag = "field_id";
        dst.field_id = System.Convert.ToInt32(src[tag]);
        tag = "field_lx";
        dst.field_lx = System.Convert.ToInt32(src[tag]);
        tag = "field_ly";
        dst.field_ly = System.Convert.ToInt32(src[tag]);
        tag = "field_type";
        dst.field_type = System.Convert.ToInt32(src[tag]);
        tag = "field_name";
        dst.field_name = System.Convert.ToString(src[tag]);
        tag = "name";
        dst.name = System.Convert.ToString(src[tag]);
        tag = "status";
        dst.status = System.Convert.ToInt32(src[tag]);
        tag = "discovery_tm";
        dst.discovery_tm = System.Convert.ToInt64(src[tag]);
        tag = "limit_tm";
        dst.limit_tm = System.Convert.ToInt64(src[tag]);
        tag = "hp";
        dst.hp = System.Convert.ToInt32(src[tag]);
        tag = "hp_max";
        dst.hp_max = System.Convert.ToInt32(src[tag]);
        tag = "alliance_flg";
        dst.alliance_flg = System.Convert.ToInt32(src[tag]);
        tag = "alliance_id";
        dst.alliance_id = System.Convert.ToInt32(src[tag]);
        tag = "is_discovery";
        dst.is_discovery = System.Convert.ToInt32(src[tag]);
        tag = "is_attack";
        dst.is_attack = System.Convert.ToInt32(src[tag]);
        tag = "battle_count";
        dst.battle_count = System.Convert.ToInt32(src[tag]);
	}

    /// <summary>
    /// Reads type, id and num for one prize entry; each of these keys must exist.
    /// </summary>
    protected static void PrizeParse(Dictionary<string, object> src, SIM_RuinsGetPrize.Prize dst)
    {
        string tag = "type";
        dst.type = System.Convert.ToInt32(src[tag]);
        tag = "id";
        dst.id = System.Convert.ToInt32(src[tag]);
        tag = "num";
        dst.num = System.Convert.ToInt32(src[tag]);
    }
}
