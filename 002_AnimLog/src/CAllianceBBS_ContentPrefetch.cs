/*
 * Holds prefetched thread results for the three BBS boards. Call, Parse and Error each branch on
 * AppGlobal's BBS transition, so the transition must not change between the call and its parse.
 * Only the slot of the current board is written.
 */
using System.Collections.Generic;

public static class CAllianceBBS_ContentPrefetch
{

	/// <summary>
	/// One result slot per board; a null slot means no result yet, or reset.
	/// </summary>
	public static AllianceJoinBBS.CNetBBSThreadRequest	s_Result_join;
	public static AllianceWorldBBS.CNetBBSThreadRequest	s_Result_world;
	public static AllianceBBS.CNetBBSThreadRequest		s_Result = null;
	public static void Reset()
	{
		ResetImp();
	}
	/// <summary>
	/// Clears only the current board's slot unless reset_all is true; e.g. on WorldBBS without
	/// reset_all, only s_Result_world is cleared.
	/// </summary>
	public static void ResetImp(bool reset_all = false)
	{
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

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
		if(transition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			// Join and world threads are always requested at page 1; the alliance board uses its
			// stored page.
			return SimAllianceJoinBbsThread.callDelegate(true, RecvWebResponseRoot, AllianceJoinBBSContextScript.s_Thread.thread_id, 1);
		}
		else if(transition == AppGlobal.BBSTransition.WorldBBS)
		{
			return SimAllianceWorldBbsThread.callDelegate(true, RecvWebResponseRoot, AllianceWorldBBSContextScript.s_Thread.thread_id, 1);
		}
		return SimAllianceBbsThread.callDelegate(true, RecvWebResponseRoot, AllianceBBSContextScript.s_Thread.thread_id, AllianceBBSContextScript.s_Page);
	}

	/// <summary>
	/// Parses into a fresh request object for the current board, stores it and returns its
	/// response.
	/// </summary>
	public static CIResponse Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
		if(transition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			s_Result_join = new AllianceJoinBBS.CNetBBSThreadRequest();
			s_Result_join.Parse(dict);
			return s_Result_join.GetCIResponse();
		}
		else if(transition == AppGlobal.BBSTransition.WorldBBS)
		{
			s_Result_world = new AllianceWorldBBS.CNetBBSThreadRequest();
			s_Result_world.Parse(dict);
			return s_Result_world.GetCIResponse();
		}
		s_Result = new AllianceBBS.CNetBBSThreadRequest();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	/// <summary>
	/// Stores an error result in place of a parsed one, with res_code -1 when fatal and 1
	/// otherwise, plus the unknown error message. Readers of the slot thus see an error instead of
	/// null.
	/// </summary>
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
		if(transition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			s_Result_join = new AllianceJoinBBS.CNetBBSThreadRequest();
			s_Result_join.res_code	= isFatal ? -1 : 1;
			s_Result_join.error		= ServerConst.GetUnknownErrorMessage();
		}
		else if(transition == AppGlobal.BBSTransition.WorldBBS)
		{
			s_Result_world = new AllianceWorldBBS.CNetBBSThreadRequest();
			s_Result_world.res_code	= isFatal ? -1 : 1;
			s_Result_world.error	= ServerConst.GetUnknownErrorMessage();
		}
		else
		{
			s_Result			= new AllianceBBS.CNetBBSThreadRequest();
			s_Result.res_code	= isFatal ? -1 : 1;
			s_Result.error		= ServerConst.GetUnknownErrorMessage();
		}
	}
}
