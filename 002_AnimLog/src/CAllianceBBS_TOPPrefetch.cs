/*
 * Holds prefetched thread-list results for the BBS top scene. There is one slot per board, plus
 * one for join-manage mode. In ResetImp, Parse and Error, join-manage mode takes priority over the
 * board transition. Call has no join-manage branch and picks the endpoint by transition alone.
 */
using System.Collections.Generic;

public static class CAllianceBBS_TOPPrefetch
{

	//--------------------
	public static AllianceJoinBBS.CNetJoinBBSRequest	s_Result_join;
	public static AllianceWorldBBS.CNetWorldBBSRequest	s_Result_world;
	//--------------------
	public static AllianceBBSJoinManage.CNetBBSJoinManageRequest	s_Result_join_manage;
	public static AllianceBBS.CNetBBSRequest	s_Result = null;
	public static void Reset()
	{
		ResetImp();
	}
	/// <summary>
	/// With reset_all, all four slots are cleared. Otherwise, in join-manage mode only the manage
	/// slot is cleared and it returns. Failing both, only the current board's slot is cleared.
	/// </summary>
	public static void ResetImp(bool reset_all = false)
	{
		if(reset_all == true)
		{
			s_Result_join_manage = null;
		}
		else if(AppGlobal.GetBBSJoinManageMode() == true)
		{
			s_Result_join_manage = null;
			return;
		}
		AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
		if(reset_all == true || transition == AppGlobal.BBSTransition.DEFAULT)
		{
			s_Result = null;
		}
		if(reset_all == true || transition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			s_Result_join = null;
		}
		if(reset_all == true || transition == AppGlobal.BBSTransition.WorldBBS)
		{
			s_Result_world = null;
		}
	}

	/// <summary>
	/// Falls back to the alliance board list for DEFAULT or any other transition.
	/// </summary>
	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
		if(transition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			return SimAllianceJoinBbs.callDelegate(true, RecvWebResponseRoot);
		}
		else if(transition == AppGlobal.BBSTransition.WorldBBS)
		{
			return SimAllianceWorldBbs.callDelegate(true, RecvWebResponseRoot);
		}
		return SimAllianceBbs.callDelegate(true, RecvWebResponseRoot);
	}

	/// <summary>
	/// In join-manage mode the response is parsed as a join-manage result, whatever the transition.
	/// </summary>
	public static CIResponse Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		if(AppGlobal.GetBBSJoinManageMode() == true)
		{
			s_Result_join_manage = new AllianceBBSJoinManage.CNetBBSJoinManageRequest();
			s_Result_join_manage.Parse(dict);
			return s_Result_join_manage.GetCIResponse();
		}
		AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
		if(transition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			s_Result_join = new AllianceJoinBBS.CNetJoinBBSRequest();
			s_Result_join.Parse(dict);
			return s_Result_join.GetCIResponse();
		}
		else if(transition == AppGlobal.BBSTransition.WorldBBS)
		{
			s_Result_world = new AllianceWorldBBS.CNetWorldBBSRequest();
			s_Result_world.Parse(dict);
			return s_Result_world.GetCIResponse();
		}
		s_Result = new AllianceBBS.CNetBBSRequest();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	/// <summary>
	/// Writes an error result into the same slot that Parse would have filled, with res_code -1 if
	/// fatal, else 1.
	/// </summary>
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if(AppGlobal.GetBBSJoinManageMode() == true)
		{
			s_Result_join_manage			= new AllianceBBSJoinManage.CNetBBSJoinManageRequest();
			s_Result_join_manage.res_code	= isFatal ? -1 : 1;
			s_Result_join_manage.error		= ServerConst.GetUnknownErrorMessage();
			return;
		}
		AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
		if(transition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			s_Result_join			= new AllianceJoinBBS.CNetJoinBBSRequest();
			s_Result_join.res_code	= isFatal ? -1 : 1;
			s_Result_join.error		= ServerConst.GetUnknownErrorMessage();
		}
		else if(transition == AppGlobal.BBSTransition.WorldBBS)
		{
			s_Result_world			= new AllianceWorldBBS.CNetWorldBBSRequest();
			s_Result_world.res_code	= isFatal ? -1 : 1;
			s_Result_world.error	= ServerConst.GetUnknownErrorMessage();
		}
		else
		{
			s_Result			= new AllianceBBS.CNetBBSRequest();
			s_Result.res_code	= isFatal ? -1 : 1;
			s_Result.error		= ServerConst.GetUnknownErrorMessage();
		}
	}
}
