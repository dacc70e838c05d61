/*
 * Runs one auction server request at a time as a coroutine. Access locks input with a full-screen
 * invisible button and shows an indicator. It then sends either a canned response or a real web
 * request and waits while m_Mode stays in the request state, then while it stays in the error
 * state. The response handlers parse JSON and hand success data to the request. On failure they
 * start CoError, which releases every input lock, optionally shows an error dialog, waits for it
 * to close and restores the same lock count. The public test flags inject receive, parse and
 * result failures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AuctionNetAccessScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,				//! 通常
		EM_SERVER_REQUEST,	//! サーバ通信中
		EM_ERROR,			//! エラー中
		EM_MAX,
	}
	
	/// <summary>
	/// Shared by Access and all the callbacks; Access loops while it is EM_SERVER_REQUEST, then
	/// while it is EM_ERROR.
	/// </summary>
	protected EXEC_MODE		m_Mode = EXEC_MODE.EM_NORMAL;
	
	//! テスト用
	public bool				m_DumyAccess = false;
	public bool				m_ErrorTestRecv = false;
	public bool				m_ErrorTestParse = false;
	public bool				m_ErrorTestResult = false;

	protected Auction.INetAccessRequest	m_CurrentRequest = null;
	protected Auction.IInputBlock		m_CurrentInput = null;
	
	//! ダミー時間待ちを行う場合
	public float                m_EmulateTime = 1.0f;

	//! ブロックボタン
	protected UIButton	m_BlockInput;
	
	/*! 初期化
	 */
	void Awake()
	{
		// Transparent 4096 by 4096 button at z -9.9 that starts inactive and is used to swallow
		// taps while a request runs.
		var obj = new UnityEngine.GameObject("Block Input");
		obj.layer = UnityEngine.LayerMask.NameToLayer("GUI");
		obj.transform.position = UnityEngine.Vector3.zero;
		obj.transform.Translate(0.0f, 0.0f, -9.9f);
		obj.transform.parent = transform;
		m_BlockInput = obj.AddComponent<UIButton>();
		m_BlockInput.width = 4096;
		m_BlockInput.height = 4096;
		m_BlockInput.autoResize = true;
		m_BlockInput.SetColor(UnityEngine.Color.clear);
		var md = obj.GetComponent<UnityEngine.MeshRenderer>();
		md.material.shader = UnityEngine.Shader.Find("Sprite/Vertex Colored, Fast");
		obj.SetActive(false);
	}
	
	/*! アクセス
	 *	@param request リクエスト
	 */
	public IEnumerator Access(Auction.INetAccessRequest request)
	{
		var input = new Auction.CInputBlock_UIButton(m_BlockInput);
		// A second Access while one is pending ends at once, without sending anything or touching
		// input.
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		request.Clear();
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		
		m_CurrentRequest = request;
		m_CurrentInput = input;
		IndicatorView.Start();
		if (m_CurrentInput != null)
		{
			m_CurrentInput.Lock();
		}
		
		if( m_DumyAccess || request.ForceDumyAccess() ) {
			yield return new WaitForSeconds(m_EmulateTime);
			
			// Dummy responses are parsed without reading res_code; if the request still holds a
			// non-success code afterwards, an error dialog is opened.
			string recvString = m_CurrentRequest.LoadResponseFile();
			RecvResponse(recvString,false);
			
			if( m_CurrentRequest.res_code != (int)ServerConst.RESPONSE_TYPE.SUCCESS ) {
				StartCoroutine(CoError(true));
			}
		}
		else{
			//リクエスト送信
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = m_CurrentRequest.CreateRequest(RecvWebResponse);
			req.m_errDlgt = ErrorCallback;
			ServerWebAccessMain.Request(req);
		}
		
		// Only RecvParseData's success path, CoError's end or ErrorCallback leave
		// EM_SERVER_REQUEST, so this loop ends only after one of them runs.
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}
		
		while (m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}
		
		if (m_CurrentInput != null)
		{
			m_CurrentInput.Unlock();
		}
		IndicatorView.Stop();
		
		yield break;
	}

	private CIResponse RecvWebResponse(ServerWebRequest req)
	{
		if( m_ErrorTestRecv ) {
			req.isDone = false;
			req.error = "ErrorTestRecv";
		}
		else
		if ( req.isDone && (req.error == null) ) {
			return RecvResponse( req.stReturn );
		}
		
		m_CurrentRequest.res_code = (int)ServerConst.RESPONSE_TYPE.FATAL_ERROR;
		m_CurrentRequest.error = req.error;
		
		StartCoroutine(CoError(false));
		return m_CurrentRequest.GetCIResponse();
	}
	
	private CIResponse RecvResponse( string strData ,bool chkWebError=true)
	{
		try
		{
			if( m_ErrorTestParse ) {
				throw new System.Exception("ErrorTestParse");
			}
			
			ServerSimpleJSON json = new ServerSimpleJSON(strData, true);
			Dictionary<string, object> dicRet = json.parse();
			int res_code = (int)ServerConst.RESPONSE_TYPE.SUCCESS;
			
			// When chkWebError is false, the response counts as success without res_code being
			// read.
			if( chkWebError ) {
				res_code = System.Convert.ToInt32(dicRet["res_code"]);
			}
			
			if(res_code == (int)ServerConst.RESPONSE_TYPE.SUCCESS) {
				m_CurrentRequest.Parse( dicRet );
				
				return RecvParseData();
			}
			else{
				string strmsg = System.Convert.ToString(dicRet["error_msg"]);
				m_CurrentRequest.error = ServerUtility.PrepareErrorMessage( strmsg );
			}
			m_CurrentRequest.res_code = res_code;
		}
		catch (System.Exception)
		{
			m_CurrentRequest.res_code = (int)ServerConst.RESPONSE_TYPE.FATAL_ERROR;
			m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
		}
		
		StartCoroutine(CoError(false));
		return m_CurrentRequest.GetCIResponse();
	}
	
	private CIResponse RecvParseData()
	{
		if( m_ErrorTestResult ) {
			m_CurrentRequest.res_code = (int)ServerConst.RESPONSE_TYPE.FATAL_ERROR;
			m_CurrentRequest.error = "ErrorTestResult";
		}
		
		if (m_CurrentRequest.res_code != (int)ServerConst.RESPONSE_TYPE.SUCCESS) {
			StartCoroutine(CoError(false));
		}
		else{
			// This success path is the only place here that returns m_Mode straight to EM_NORMAL,
			// letting Access unlock and finish.
			m_Mode = EXEC_MODE.EM_NORMAL;
		}
		
		return m_CurrentRequest.GetCIResponse();
	}
	
	private IEnumerator CoError(bool CreateErrorDialog)
	{
		m_Mode = EXEC_MODE.EM_ERROR;
		
		FadeManager.SetClear();
		int currentCount = 0;
		if (m_CurrentInput != null)
		{
			// Releases every nested lock so input is free while the dialog shows; the count is
			// reapplied once the dialog closes.
			currentCount = m_CurrentInput.UnlockForce();
		}
		
		if (CreateErrorDialog)
		{
			ErrorDialog.Context ct;
			ct.fatal = false;
			ct.text = m_CurrentRequest.error != null ? m_CurrentRequest.error : string.Empty;
			ct.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog(ct);
		}
		
		// Yields one frame, then keeps waiting while the dialog status reads DISPLAY.
		yield return null;
		while (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
		{
			yield return null;
		}
		if (CreateErrorDialog)
		{
			ErrorDialog.EndDialog();
		}
		
		if (m_CurrentInput != null)
		{
			m_CurrentInput.RestoreLock(currentCount);
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
	}
	
	private void ErrorCallback(ServerConst.RESPONSE_TYPE type ,bool isFatal)
	{
		// Resets m_Mode to EM_NORMAL at once, so Access unlocks and returns without going through
		// CoError; fatal errors store -1 as res_code.
		m_Mode = EXEC_MODE.EM_NORMAL;

		m_CurrentRequest.res_code = isFatal == true? -1 : (int)ServerConst.RESPONSE_TYPE.FATAL_ERROR;
		m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
	}
}
