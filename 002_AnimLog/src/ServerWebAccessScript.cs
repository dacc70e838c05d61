using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the queued requests in the background. Receive starts a coroutine that posts the
/// request's form with its headers, waits for the answer and fills the request in (text, or the error when the
/// transport fails or the answer is not a JSON object).
/// The object is created on first use and kept across scenes.
/// </summary>
public class ServerWebAccessScript : MonoBehaviour
{
	protected static ServerWebAccessScript m_instance = null;

	// アクセス間隔(秒)。サーバの client_wait
	protected static float m_accessWaitTime = 0.0f;
	// 最後に送信した時刻
	protected static float m_lastAccessTime = float.MinValue;

	// 送信先のURL(クッキー取得用)
	protected static string m_lastURL = string.Empty;

	private void Awake()
	{
		m_instance = this;
	}

	private void OnDestroy()
	{
		if (m_instance == this) {
			m_instance = null;
		}
	}

	protected static ServerWebAccessScript getInstance()
	{
		if (m_instance == null) {
			GameObject obj = new GameObject("ServerWebAccessScript");
			DontDestroyOnLoad(obj);
			m_instance = obj.AddComponent<ServerWebAccessScript>();
		}
		return m_instance;
	}

	/// <summary>
	/// Starts sending the request. Its phase becomes ACCESS now, then COMPLETE or ERROR when the
	/// answer arrives.
	/// </summary>
	public static void Receive(ServerWebRequest req)
	{
		req.m_phase = ServerWebRequest.Phase.ACCESS;
		getInstance().StartCoroutine(getInstance().access(req));
	}

	/// <summary>
	/// Minimum time between two sends, in seconds (the client_wait the server gives).
	/// </summary>
	public static void SetAccessWaitTime(double wait)
	{
		m_accessWaitTime = (wait > 0) ? (float)wait : 0.0f;
	}

	/// <summary>
	/// The session cookies the server set for the game server's host.
	/// </summary>
	public static System.Net.CookieCollection GetCookieCollection()
	{
		string url = m_lastURL;
		if (string.IsNullOrEmpty(url)) {
			url = ServerComWork.stBaseURL;
		}
		System.Uri uri;
		if (string.IsNullOrEmpty(url) || !System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)) {
			return new System.Net.CookieCollection();
		}
		return WWW.Cookies.GetCookies(uri);
	}

	protected IEnumerator access(ServerWebRequest req)
	{
		// アクセス間隔を守る
		while (Time.realtimeSinceStartup < m_lastAccessTime + m_accessWaitTime) {
			yield return null;
		}
		m_lastAccessTime = Time.realtimeSinceStartup;
		m_lastURL = req.m_url;

		WWW www = new WWW(req.m_url, req.m_form.data, makeHeader(req));
		while (!www.isDone) {
			yield return null;
		}

		req.stReturn = www.text;
		if (www.error != null) {
			Debug.LogWarning("ServerWebAccessScript: " + req.m_url + " : " + www.error);
			req.error = www.error;
			req.errorCode = ServerConst.GetUnknownErrorCode();
			req.m_phase = ServerWebRequest.Phase.ERROR;
		}
		else if (string.IsNullOrEmpty(req.stReturn)) {
			req.error = ServerConst.GetUnknownErrorMessage();
			req.errorCode = ServerConst.GetUnknownErrorCode();
			req.m_phase = ServerWebRequest.Phase.ERROR;
		}
		else if (!isJSON(req.stReturn)) {
			Debug.LogWarning("ServerWebAccessScript: " + req.m_url + " : not a JSON reply");
			req.error = ServerConst.GetUnknownErrorMessage();
			req.errorCode = ServerConst.GetUnknownErrorCode();
			req.m_phase = ServerWebRequest.Phase.ERROR;
		}
		else {
			req.error = null;
			req.errorCode = ServerConst.COMPLETE_CODE;
			req.m_phase = ServerWebRequest.Phase.COMPLETE;
		}
		req.isDone = true;
	}

	// 応答がJSONオブジェクトか
	protected static bool isJSON(string text)
	{
		try {
			new ServerSimpleJSON(text, true).parse();
			return true;
		}
		catch (System.FormatException) {
			return false;
		}
	}

	// リクエストのヘッダにフォームのヘッダを足す
	protected static Hashtable makeHeader(ServerWebRequest req)
	{
		Hashtable header = new Hashtable();
		foreach (KeyValuePair<string, string> kv in req.m_form.headers) {
			header[kv.Key] = kv.Value;
		}
		if (req.m_header != null) {
			foreach (DictionaryEntry e in req.m_header) {
				header[e.Key] = e.Value;
			}
		}
		return header;
	}
}
