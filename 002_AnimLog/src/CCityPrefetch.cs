using UnityEngine;

/// <summary>
/// Prefetch of the town data for the City scene. It keeps its own mode instead of
/// CommonPrefetch's, because City waits for DONE and reads the error kind itself:
/// NONE (no prefetch), BUSY (request out), DONE (s_Result and s_LatestError set). City calls
/// Reset after taking the result.
/// </summary>
public static class CCityPrefetch
{
	public enum EXEC_MODE
	{
		NONE = 0,	//!< プリフェッチなし
		BUSY,		//!< 通信中
		DONE,		//!< 結果あり
	}

	/// <summary>
	/// Error of the last prefetch: NONE on success, ERROR for a recoverable one, FATAL for one the
	/// common error handling counts as fatal.
	/// </summary>
	public enum ERROR_MODE
	{
		NONE = 0,	//!< エラーなし
		ERROR,		//!< エラー
		FATAL,		//!< 致命的なエラー
	}

	public static EXEC_MODE				s_Mode			= EXEC_MODE.NONE;
	public static ERROR_MODE			s_LatestError	= ERROR_MODE.NONE;
	public static SimGotoCityResponse	s_Result		= null;

	private static ServerWebRequest		s_Request		= null;		// 通信中のリクエスト

	/// <summary>
	/// A reply still on its way after Reset is no longer taken.
	/// </summary>
	public static void Reset()
	{
		s_Mode			= EXEC_MODE.NONE;
		s_LatestError	= ERROR_MODE.NONE;
		s_Result		= null;
		s_Request		= null;
	}

	/// <summary>
	/// Builds the same request City sends itself (Town.do for the current field, or OpeningTown.do
	/// in the tutorial king mode) and goes BUSY.
	/// </summary>
	public static ServerWebRequest Call()
	{
		Reset();
		ServerWebRequest req = SimGotoCity.callDelegate(true, Parse, AppGlobal.fieldID);
		req.m_errDlgt = delegate(ServerConst.RESPONSE_TYPE type, bool isFatal) {
			Error(req, type, isFatal);
		};
		s_Request	= req;
		s_Mode		= EXEC_MODE.BUSY;
		return req;
	}

	/// <summary>
	/// A reply with res_code 0 finishes the prefetch. Any other code is left to the common error
	/// dialog, after which Error finishes it.
	/// </summary>
	private static CIResponse Parse(ServerWebRequest req)
	{
		SimGotoCityResponse resp = new SimGotoCityResponse();
		resp.Parse(req.stReturn);
		if (req == s_Request && resp.res_code == ServerConst.COMPLETE_CODE)
		{
			s_Result		= resp;
			s_LatestError	= ERROR_MODE.NONE;
			s_Request		= null;
			s_Mode			= EXEC_MODE.DONE;
		}
		return resp;
	}

	/// <summary>
	/// Stores a failed result (-1 when fatal, 1 otherwise), so City can show its error state.
	/// </summary>
	private static void Error(ServerWebRequest req, ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if (req != s_Request)
		{
			return;
		}
		s_Result			= new SimGotoCityResponse();
		s_Result.res_code	= isFatal ? -1 : 1;
		s_Result.error		= ServerConst.GetUnknownErrorMessage();
		s_LatestError		= isFatal ? ERROR_MODE.FATAL : ERROR_MODE.ERROR;
		s_Request			= null;
		s_Mode				= EXEC_MODE.DONE;
	}
}
