using UnityEngine;
using System.Collections;

/// <summary>
/// One POST to the game server. ServerWebAccessMain queues it, ServerWebAccessScript sends it and
/// fills in the reply, and the response delegate (or the m_Invoke callback) parses stReturn.
/// </summary>
public class ServerWebRequest
{
	// レスポンス解析デリゲート
	public delegate CIResponse ResponseDelegate(ServerWebRequest req);
	// 通信エラー時のデリゲート
	public delegate void ErrorDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal);

	/// <summary>
	/// WAIT is 0, the default of m_phase. COMPLETE and ERROR are the two final states checked by
	/// IsFinalStatus.
	/// </summary>
	public enum Phase {
		WAIT = 0,		//!< 送信待ち
		ACCESS,			//!< 通信中
		COMPLETE,		//!< 受信完了
		ERROR,			//!< 通信エラー
	}

	public string		m_url;					//!< 送信先
	public WWWForm		m_form;					//!< 送信データ
	public Hashtable	m_header;				//!< 送信ヘッダ
	public ServerConst.RESPONSE_TYPE m_RequestType;	//!< リクエスト種別
	public bool			m_IsTerminator;			//!< 一連のリクエストの最後か
	public ResponseDelegate	m_respDlgt;			//!< レスポンス解析(C#)
	public ErrorDelegate	m_errDlgt;			//!< 通信エラー時
	public bool			m_throughErrorEnable;	//!< res_code -4 をエラーにしない
	public MonoBehaviour m_CallbackScript;		//!< コールバック先スクリプト
	public string		m_Invoke = string.Empty;	//!< コールバック先メソッド

	public Phase		m_phase = Phase.WAIT;	//!< 状態
	public bool			isDone = false;			//!< 応答を受け取ったか(通信エラーを含む)
	public string		error = null;			//!< 通信エラー文字列。正常時はnull
	public int			errorCode = ServerConst.COMPLETE_CODE;	//!< 通信エラーコード
	public string		stReturn = string.Empty;	//!< 受信したJSON文字列

	// delegate版
	public ServerWebRequest(string url, WWWForm form, Hashtable header, ResponseDelegate dlgt,
	                        ServerConst.RESPONSE_TYPE type, bool isTerminator)
		: this(url, form, header, dlgt, type, isTerminator, null, false)
	{
	}

	public ServerWebRequest(string url, WWWForm form, Hashtable header, ResponseDelegate dlgt,
	                        ServerConst.RESPONSE_TYPE type, bool isTerminator, ErrorDelegate errDlgt)
		: this(url, form, header, dlgt, type, isTerminator, errDlgt, false)
	{
	}

	public ServerWebRequest(string url, WWWForm form, Hashtable header, ResponseDelegate dlgt,
	                        ServerConst.RESPONSE_TYPE type, bool isTerminator, ErrorDelegate errDlgt, bool throughError)
	{
		m_url = url;
		// A null form becomes an empty WWWForm, so m_form is never null after construction.
		m_form = (form != null) ? form : new WWWForm();
		// The Hashtable is kept by reference, not copied; the request builders here pass the
		// shared ServerComWork.hsHeader.
		m_header = header;
		m_respDlgt = dlgt;
		m_RequestType = type;
		m_IsTerminator = isTerminator;
		m_errDlgt = errDlgt;
		m_throughErrorEnable = throughError;
	}

	// コールバック(Invoke)版: 完了後に cb_script の ivk_mthd を呼ぶ
	public ServerWebRequest(string url, WWWForm form, Hashtable header, MonoBehaviour cb_script, string ivk_mthd,
	                        ServerConst.RESPONSE_TYPE type, bool isTerminator)
		: this(url, form, header, (ResponseDelegate)null, type, isTerminator, null, false)
	{
		m_CallbackScript = cb_script;
		// Null becomes empty, so m_Invoke is never null.
		m_Invoke = (ivk_mthd != null) ? ivk_mthd : string.Empty;
	}

	/// <summary>
	/// Current state; ServerWebAccessMain polls this every frame.
	/// </summary>
	public Phase Check()
	{
		return m_phase;
	}

	public static bool IsFinalStatus(Phase phase)
	{
		// A request has ended on success or on a transport error; WAIT and ACCESS mean it is still
		// pending.
		return phase == Phase.COMPLETE || phase == Phase.ERROR;
	}

	// 通信エラー(サーバの res_code ではない)
	public bool IsError()
	{
		return m_phase == Phase.ERROR;
	}
}
