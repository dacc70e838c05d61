using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the menu screens that talk to the server with plain JSON (DispatchDetail,
/// ArenaPointShopApplication). Start runs the screen's CoStart, waits until the screen reports
/// isStarted (after its first reply), then calls OnBeginMainLoop once.
///
/// SendServerMessage posts "url" under ServerComWork.stBaseURL: the screen fills the form in
/// SetServerMessage, and the reply comes back parsed to GetServerMessage (res_code 0) or
/// GetServerMessageError (any other code, or a failed connection). With m_DummyAccess set, no
/// request is sent and CreateDummyGetMessage fills the reply instead. LoadingLock holds the
/// screen's input (and shows the indicator) until LoadingUnlock; locks nest.
/// CoExitScene leaves the screen: OnDestoryCommonMenuBase, then a fade and the next scene.
/// </summary>
public abstract class CommonMenuBase : MonoBehaviour
{
	private const float FADE_TIME = 0.2f;

	// Answers from CreateDummyGetMessage instead of the server (for working without one).
	public bool m_DummyAccess = false;

	// Set by the screen once its first reply has been handled; the main loop begins then.
	protected bool isStarted = false;

	private int m_LoadingLockCount = 0;
	private bool m_IsExiting = false;

	//--------------------------------------------------------------------------
	// 派生先で実装
	//--------------------------------------------------------------------------
	/// <summary>Start関数の代わり</summary>
	public abstract IEnumerator CoStart();

	/// <summary>Called once, when the screen has started (isStarted).</summary>
	public virtual void OnBeginMainLoop()
	{
	}

	/// <summary>Fills the form of a request; _supplement_flag is the value given to SendServerMessage.</summary>
	public abstract void SetServerMessage(string _request_url, WWWForm _request_form, int _supplement_flag);

	/// <summary>Fills a made-up reply for dummy access.</summary>
	public abstract void CreateDummyGetMessage(string _request_url, Dictionary<string, object> _json_dictionary, WWWForm _request_form);

	/// <summary>Takes a successful reply.</summary>
	public abstract void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary);

	/// <summary>Takes a failed request: the reply's res_code, or the connection's error code.</summary>
	public abstract void GetServerMessageError(string _request_url, int _error_code);

	/// <summary>Called when the application quits, or on a fatal error.</summary>
	public abstract void ExitFatalError(bool _is_fatal_error_application);

	/// <summary>Called before the screen is left for the next scene.</summary>
	public abstract void OnDestoryCommonMenuBase(string _next_scene_name);

	//--------------------------------------------------------------------------
	// MonoBehaviour
	//--------------------------------------------------------------------------
	protected virtual IEnumerator Start()
	{
		yield return StartCoroutine(CoStart());
		while (!isStarted)
		{
			yield return null;
		}
		OnBeginMainLoop();
	}

	protected virtual void OnApplicationQuit()
	{
		ExitFatalError(true);
	}

	//--------------------------------------------------------------------------
	// 通信
	//--------------------------------------------------------------------------
	public void SendServerMessage(string _request_url, ServerConst.RESPONSE_TYPE _response_type)
	{
		SendServerMessage(_request_url, _response_type, 0);
	}

	public void SendServerMessage(string _request_url, ServerConst.RESPONSE_TYPE _response_type, int _supplement_flag)
	{
		WWWForm form = new WWWForm();
		SetServerMessage(_request_url, form, _supplement_flag);

		if (m_DummyAccess)
		{
			Dictionary<string, object> dummy = new Dictionary<string, object>();
			CreateDummyGetMessage(_request_url, dummy, form);
			GetServerMessage(_request_url, dummy);
			return;
		}

		ServerWebRequest.ResponseDelegate dlgt = delegate(ServerWebRequest req)
		{
			return RecvServerMessage(_request_url, req);
		};
		ServerWebRequest.ErrorDelegate err_dlgt = delegate(ServerConst.RESPONSE_TYPE type, bool isFatal)
		{
			if (isFatal)
			{
				ExitFatalError(false);
			}
		};

		ServerWebAccessMain.Wakeup();
		ServerWebRequest request = new ServerWebRequest(ServerComWork.stBaseURL + _request_url, form, ServerComWork.hsHeader,
			dlgt, _response_type, true, err_dlgt);
		ServerWebAccessMain.Request(request);
	}

	private CIResponse RecvServerMessage(string _request_url, ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		if (!req.isDone || req.error != null)
		{
			resp.res_code = (req.errorCode != ServerConst.COMPLETE_CODE) ? req.errorCode : ServerConst.UNKNOWN_CODE;
			resp.error = (req.error != null) ? req.error : ServerConst.GetUnknownErrorMessage();
			GetServerMessageError(_request_url, resp.res_code);
			return resp;
		}

		Dictionary<string, object> dic = null;
		try
		{
			dic = new ServerSimpleJSON(req.stReturn, true).parse();
		}
		catch (System.Exception e)
		{
			Debug.LogError("CommonMenuBase: " + _request_url + ": " + e.Message);
			dic = null;
		}
		if (dic == null || !dic.ContainsKey("res_code"))
		{
			resp.res_code = ServerConst.UNKNOWN_CODE;
			resp.error = ServerConst.GetUnknownErrorMessage();
			GetServerMessageError(_request_url, resp.res_code);
			return resp;
		}

		resp.res_code = System.Convert.ToInt32(dic["res_code"]);
		if (dic.ContainsKey("error_msg") && dic["error_msg"] != null)
		{
			resp.error = System.Convert.ToString(dic["error_msg"]);
		}
		if (resp.res_code == ServerConst.COMPLETE_CODE)
		{
			GetServerMessage(_request_url, dic);
		}
		else
		{
			GetServerMessageError(_request_url, resp.res_code);
		}
		return resp;
	}

	//--------------------------------------------------------------------------
	// 入力ロック
	//--------------------------------------------------------------------------
	protected void LoadingLock()
	{
		if (m_LoadingLockCount == 0)
		{
			IndicatorView.Start();
		}
		m_LoadingLockCount++;
		if (UIManager.Exists())
		{
			UIManager.instance.LockInput();
		}
	}

	protected void LoadingUnlock()
	{
		if (m_LoadingLockCount <= 0)
		{
			return;
		}
		m_LoadingLockCount--;
		if (UIManager.Exists())
		{
			UIManager.instance.UnlockInput();
		}
		if (m_LoadingLockCount == 0)
		{
			IndicatorView.Stop();
		}
	}

	protected bool IsLoadingLocked()
	{
		return m_LoadingLockCount > 0;
	}

	//--------------------------------------------------------------------------
	// 画面遷移
	//--------------------------------------------------------------------------
	/// <summary>
	/// Leaves the screen for the next scene: the screen cleans up, input is held, and after a fade
	/// to black the scene loads. _is_prefetch fetches the next scene's data during the fade;
	/// _is_fade false loads without the fade. Only the first call counts.
	/// </summary>
	protected IEnumerator CoExitScene(string _next_scene_name, bool _is_prefetch = true, bool _is_fade = true)
	{
		if (m_IsExiting)
		{
			yield break;
		}
		m_IsExiting = true;

		OnDestoryCommonMenuBase(_next_scene_name);

		if (_is_prefetch)
		{
			CNetworkPrefetch.instance.Prefetch(_next_scene_name);
		}
		if (UIManager.Exists())
		{
			UIManager.instance.LockInput();
		}
		if (_is_fade)
		{
			FadeManager.BlackOut(FADE_TIME);
			yield return new WaitForSeconds(FADE_TIME);
		}
		SceneTransitionScript.LoadLevel(_next_scene_name);
	}

	//--------------------------------------------------------------------------
	// 共通処理
	//--------------------------------------------------------------------------
	/// <summary>
	/// Scrolls a list by one item in the direction given (-1 back, 1 forward), staying within the
	/// list.
	/// </summary>
	public static void ScrollItemWidth(UIScrollList _list, int _direction)
	{
		if (_list == null || _list.Count <= 0)
		{
			return;
		}
		float unviewable = _list.ContentExtents - _list.viewableArea.x;
		if (unviewable <= 0f)
		{
			return;
		}
		float item_width = _list.ContentExtents / _list.Count;
		float position = Mathf.Clamp01(_list.ScrollPosition + _direction * item_width / unviewable);
		_list.ScrollListTo(position);
	}
}
