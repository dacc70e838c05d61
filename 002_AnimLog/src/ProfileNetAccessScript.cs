using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends one Profile.INetAccessRequest at a time, blocks input while it waits, and waits out error
/// handling before it returns. The request's res_code and error hold a failure of the access
/// itself.
/// </summary>
[AddComponentMenu("")]
public class ProfileNetAccessScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,		//! 通常
		EM_SERVER_REQUEST,	//! サーバ通信中
		EM_ERROR,			//! エラー中
		EM_MAX,
	}

	protected EXEC_MODE		m_Mode = EXEC_MODE.EM_NORMAL;

	//! テスト用: サーバの代わりに各リクエストの応答ファイルを読む
	public bool				m_DumyAccess = false;

	//! ダミー時間待ちを行う場合
	public float			m_EmulateTime = 1.0f;

	protected Profile.INetAccessRequest	m_CurrentRequest = null;

	//! ブロックボタン
	protected UIButton	m_BlockInput;

	/*! 初期化
	 */
	void Awake()
	{
		// A clear full-screen button at z -9.9 swallows taps while a request is pending.
		var obj = new GameObject("Block Input");
		obj.layer = LayerMask.NameToLayer("GUI");
		obj.transform.position = Vector3.zero;
		obj.transform.Translate(0.0f, 0.0f, -9.9f);
		obj.transform.parent = transform;
		m_BlockInput = obj.AddComponent<UIButton>();
		m_BlockInput.width = 4096;
		m_BlockInput.height = 4096;
		m_BlockInput.autoResize = true;
		m_BlockInput.SetColor(Color.clear);
		var md = obj.GetComponent<MeshRenderer>();
		if (md != null)
		{
			md.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
		}
		obj.SetActive(false);
	}

	/*! アクセス
	 *	@param request リクエスト
	 */
	public IEnumerator Access(Profile.INetAccessRequest request)
	{
		// A call made while another request is running returns at once and is not queued.
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

		m_CurrentRequest = request;
		m_CurrentRequest.res_code = ServerConst.COMPLETE_CODE;
		m_CurrentRequest.error = string.Empty;

		IndicatorView.Start();
		LockInput(true);

		// In dummy mode the response is read from the request's file after m_EmulateTime seconds,
		// and res_code is not checked.
		if (m_DumyAccess)
		{
			yield return new WaitForSeconds(m_EmulateTime);

			RecvResponse(m_CurrentRequest.LoadResponseFile(), false);

			if (m_CurrentRequest.res_code != ServerConst.COMPLETE_CODE)
			{
				StartCoroutine(CoError(true));
			}
		}
		else
		{
			//リクエスト送信
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = m_CurrentRequest.CreateRequest(RecvWebResponse);
			req.m_errDlgt = ErrorCallback;
			ServerWebAccessMain.Request(req);
		}

		// The first loop waits for the reply; the second waits until any error dialog is
		// dismissed. Only then is input unlocked.
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}

		while (m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}

		LockInput(false);
		IndicatorView.Stop();
	}

	protected void LockInput(bool isLock)
	{
		if (m_BlockInput != null)
		{
			m_BlockInput.gameObject.SetActive(isLock);
		}
	}

	private CIResponse RecvWebResponse(ServerWebRequest req)
	{
		if (req.isDone && (req.error == null))
		{
			return RecvResponse(req.stReturn);
		}

		// A transport failure becomes FATAL_ERROR with the web error text.
		m_CurrentRequest.res_code = (int)ServerConst.RESPONSE_TYPE.FATAL_ERROR;
		m_CurrentRequest.error = req.error;

		StartCoroutine(CoError(false));
		return m_CurrentRequest.GetCIResponse();
	}

	/// <summary>
	/// A res_code of 0 is parsed into the request. Any other code keeps the server's message; the
	/// common error dialog shows it, and CoError waits for it to close.
	/// </summary>
	private CIResponse RecvResponse(string strData, bool chkWebError = true)
	{
		try
		{
			ServerSimpleJSON json = new ServerSimpleJSON(strData, true);
			Dictionary<string, object> dicRet = json.parse();
			int res_code = ServerConst.COMPLETE_CODE;

			if (chkWebError)
			{
				// Dummy responses skip this read and are taken as success.
				res_code = System.Convert.ToInt32(dicRet["res_code"]);
			}

			if (res_code == ServerConst.COMPLETE_CODE)
			{
				m_CurrentRequest.Parse(dicRet);
				m_Mode = EXEC_MODE.EM_NORMAL;
				return m_CurrentRequest.GetCIResponse();
			}

			string strmsg = dicRet.ContainsKey("error_msg") ? System.Convert.ToString(dicRet["error_msg"]) : null;
			m_CurrentRequest.error = ServerUtility.PrepareErrorMessage(strmsg);
			m_CurrentRequest.res_code = res_code;
		}
		catch (System.Exception)
		{
			m_CurrentRequest.res_code = (int)ServerConst.RESPONSE_TYPE.FATAL_ERROR;
			m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
		}

		StartCoroutine(CoError(false));
		// The request's own code goes back to the queue, so its error is shown once.
		return new CIResponse(m_CurrentRequest.res_code, m_CurrentRequest.error);
	}

	/// <summary>
	/// Lifts the input block so the dialog can be tapped and waits for the dialog to close.
	/// </summary>
	private IEnumerator CoError(bool CreateErrorDialog)
	{
		m_Mode = EXEC_MODE.EM_ERROR;

		FadeManager.SetClear();
		LockInput(false);

		if (CreateErrorDialog)
		{
			ErrorDialog.Context ct;
			ct.fatal = false;
			ct.text = m_CurrentRequest.error != null ? m_CurrentRequest.error : string.Empty;
			ct.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog(ct);
		}

		// Waits one frame so the new dialog's status can show DISPLAY before it is polled.
		yield return null;
		while (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
		{
			yield return null;
		}
		if (CreateErrorDialog)
		{
			ErrorDialog.EndDialog();
		}

		// ErrorCallback may already have ended the wait; Access puts the block away either way.
		if (m_Mode == EXEC_MODE.EM_ERROR)
		{
			m_Mode = EXEC_MODE.EM_NORMAL;
		}
	}

	private void ErrorCallback(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		m_Mode = EXEC_MODE.EM_NORMAL;

		// A fatal error stores -1; otherwise FATAL_ERROR. The mode is set to normal, so Access
		// stops waiting.
		m_CurrentRequest.res_code = isFatal == true ? -1 : (int)ServerConst.RESPONSE_TYPE.FATAL_ERROR;
		m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
	}
}
