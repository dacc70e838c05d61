using System.Collections.Generic;

/// <summary>
/// The shared part of the C*Prefetch classes: one prefetch at a time, started by CNetworkPrefetch
/// for the scene about to load. Mode is BUSY while its request is out and DONE once the prefetch
/// class holds the result (or the error); the scene waits while BUSY, takes the result and calls
/// Reset, which goes back to NONE so the next entry fetches for itself.
/// The C*Prefetch classes are static and only give Call / Parse / Error / Reset; the request, the
/// reading of the reply and the mode live here.
/// </summary>
public static class CommonPrefetch
{
	public enum EXEC_MODE
	{
		NONE = 0,	//!< プリフェッチなし
		BUSY,		//!< 通信中
		DONE,		//!< 結果あり(エラーを含む)
	}

	public delegate ServerWebRequest CallDelegate(ServerWebRequest.ResponseDelegate dlgt);
	public delegate CIResponse ParseDelegate(Dictionary<string, object> dict);
	public delegate void ResetDelegate();

	private static EXEC_MODE						s_Mode		= EXEC_MODE.NONE;
	private static ServerWebRequest					s_Request	= null;		// 通信中のリクエスト
	private static ParseDelegate					s_Parse		= null;
	private static ServerWebRequest.ErrorDelegate	s_Error		= null;
	private static ResetDelegate					s_Reset		= null;

	public static EXEC_MODE Mode
	{
		get { return s_Mode; }
	}

	/// <summary>
	/// Back to NONE. The prefetch class's result is dropped too (the scene has already taken it),
	/// and a reply still on its way is no longer taken.
	/// </summary>
	public static void Reset()
	{
		if (s_Reset != null)
		{
			s_Reset();
		}
		s_Request	= null;
		s_Parse		= null;
		s_Error		= null;
		s_Reset		= null;
		s_Mode		= EXEC_MODE.NONE;
	}

	/// <summary>
	/// Starts one prefetch: call builds the request with the reply handler given to it, parse
	/// reads a successful reply into the prefetch class, error (may be null) stores a failure
	/// there. When call has nothing to ask, the mode stays NONE.
	/// </summary>
	public static void Start(CallDelegate call, ParseDelegate parse, ServerWebRequest.ErrorDelegate error, ResetDelegate reset)
	{
		Reset();

		s_Parse = parse;
		s_Error = error;
		s_Reset = reset;

		ServerWebRequest req = call(RecvWebResponseRoot);
		if (req == null)
		{
			Reset();
			return;
		}
		// Woken only with a request to queue: an empty queue must not be polled.
		ServerWebAccessMain.Wakeup();
		req.m_errDlgt = delegate(ServerConst.RESPONSE_TYPE type, bool isFatal) {
			ErrorRoot(req, type, isFatal);
		};
		s_Request = req;
		s_Mode = EXEC_MODE.BUSY;
		ServerWebAccessMain.Request(req);
	}

	/// <summary>
	/// Reply handler. Only a res_code of 0 is parsed and finishes the prefetch; any other code is
	/// returned as it came, so the common error dialog shows it and the error handler then finishes
	/// the prefetch with the failure.
	/// </summary>
	private static CIResponse RecvWebResponseRoot(ServerWebRequest req)
	{
		CIResponse resp = null;
		bool current = (req == s_Request);
		try
		{
			ServerSimpleJSON json = new ServerSimpleJSON(req.stReturn, true);
			Dictionary<string, object> dict = json.parse();
			CIResponse result = new CIResponse();
			if (ServerUtility.CheckResultCode(dict, result) != ServerConst.COMPLETE_CODE)
			{
				resp = result;
			}
			else if (current && s_Parse != null)
			{
				resp = s_Parse(dict);
			}
			else
			{
				// 破棄済みのプリフェッチ
				resp = result;
			}
		}
		catch (System.Exception)
		{
			resp = new CIResponse(ServerConst.GetUnknownErrorCode(), ServerConst.GetUnknownErrorMessage());
		}
		if (resp == null)
		{
			resp = new CIResponse();
		}

		if (current && resp.res_code == ServerConst.COMPLETE_CODE)
		{
			s_Request = null;
			s_Mode = EXEC_MODE.DONE;
		}
		return resp;
	}

	private static void ErrorRoot(ServerWebRequest req, ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if (req != s_Request)
		{
			return;
		}
		if (s_Error != null)
		{
			s_Error(type, isFatal);
		}
		s_Request = null;
		s_Mode = EXEC_MODE.DONE;
	}
}
