/// <summary>
/// エリア情報の送信と城情報の送信を行うクラス
/// </summary>
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Deactivates its own GameObject in Awake, so the Start flow only begins once something
/// reactivates it; it then sends the chosen area id to the server and fades out to the next scene.
/// </summary>
public class EnterAreaScript : MonoBehaviour
{
    protected enum EXEC_MODE : byte
    {
        EM_NORMAL,
        EM_SERVER_REQUEST,
        EM_ERROR,
        EM_MAX
    }
    /// <summary>
    /// Works as a busy flag: Access sets EM_SERVER_REQUEST, EnterAreaResponse_dlgt sets EM_NORMAL
    /// again, and Access polls in between.
    /// </summary>
    protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;

    private ServerWebRequest.ResponseDelegate m_dlgt = null;
    private EnterAreaResponse m_EnterAreaResponse = null;
	public GameObject ApplicationObj;		//エリアセレクトかどうかを判断するためのスクリプトがくっついたオブジェクトをアタッチ

	/// <summary>
	/// アプリケーション遷移コルーチン
	/// </summary>
	/// <returns></returns>
	private IEnumerator CoStart()
    {
		yield return StartCoroutine(Access());

		// A response that could not be read never counts as a res_code of 0; it returns to title.
		if (m_EnterAreaResponse.res_code == 0 && !string.IsNullOrEmpty(m_EnterAreaResponse.error))
		{
			StartCoroutine(WaitFadeOut("title"));
			yield break;
		}

		// With the flag false (area select), res_code 0 goes to JobSelect and any other code to
		// title. With it true (leaving), 0 goes to City and any other code sets the alliance jump
		// flag and goes to AllianceBoot.
		if(!ApplicationObj.GetComponent<HomeSelectApplicationScript>().m_AreaSelectEstrangementFlag){
			if (m_EnterAreaResponse.res_code == 0)
			{ // 城が作成されておらず、エリアセレクトなら
				StartCoroutine(WaitFadeOut("JobSelect"));
			}
			else
			{ // 城もしくは城の名前が作成されていたら
				StartCoroutine(WaitFadeOut("title"));
			}
		}else{
			if (m_EnterAreaResponse.res_code == 0){ // エリアに城が既に作成されていて、かつ離脱前と同じエリアだった場合
				CNetworkPrefetch.instance.Prefetch("City");
				StartCoroutine(WaitFadeOut("City"));
			}else{ // エリアに城が一つも建設されていなかった場合、もしくは離脱前とはちがうエリアへ入った場合
				AppGlobal.SetAllianceManageJump(true);
				CNetworkPrefetch.instance.Prefetch("AllianceBoot");
				StartCoroutine(WaitFadeOut("AllianceBoot"));
			}
		}

		// CoStart does not wait for the WaitFadeOut coroutine; that coroutine keeps running on its
		// own and loads the scene after its 0.2 s fade.
		yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// サーバー問い合わせ
    /// </summary>
    /// <returns></returns>
    private IEnumerator Access()
	{
		// A second call while a request is pending returns at once, so it never sends a duplicate
		// request.
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST )
		{ yield break; }

		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

		m_dlgt = new ServerWebRequest.ResponseDelegate(EnterAreaResponse_dlgt);

		ServerWebAccessMain.Wakeup();
	    HomeSelect.HomeSelectArea area = ApplicationObj.GetComponent<HomeSelectApplicationScript>().GetArea();
	    int areaID = area.id;

		ServerWebRequest req;
		// The same flag that picks the next scene in CoStart picks the endpoint here, so the two
		// choices always match.
		if(!ApplicationObj.GetComponent<HomeSelectApplicationScript>().m_AreaSelectEstrangementFlag){
		 	req = callDelegate(true, m_dlgt, areaID, "CastleBuildAreaSelect.do");		//エリアセレクト
		}else{
			req = callDelegate(true, m_dlgt, areaID, "AllianceBreakaway.do");			//エリア離脱
		}

        ServerWebAccessMain.Request(req); // リクエスト　
		

		// The loop ends only when EnterAreaResponse_dlgt resets m_Mode; if that delegate is never
		// invoked, Access keeps waiting.
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{ // 処理中
			yield return null;
		}
		// One extra frame passes before the error dialog status is checked.
		yield return null;

        // エラーが起こったら、ダイアログが途中で消えるまで制御を返さない
        while (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
        {
            yield return null;
        }
    }

	/// <summary>
	/// 自身を非アクティブ化
	/// </summary>
	void Awake()
	{
		AppUtil.ForceSetActiveRecursively(this.gameObject, false);
	}

	/// <summary>
	/// スクリプトの開始呼び出し
	/// </summary>
	void Start()
    {
		StartCoroutine(CoStart());
    }
    /// <summary>
    /// サーバーから帰ってきた時のレスポンスから情報を抜き取るメソッド
    /// </summary>
    /// <param name="req">サーバーからの情報</param>
    /// <returns></returns>
    private CIResponse EnterAreaResponse_dlgt(ServerWebRequest req)
	{
		// A new holder is built on every response, so res_code starts at 0 and error starts empty.
		m_EnterAreaResponse = new EnterAreaResponse();

		// Only a finished request without an error is parsed; otherwise the request's error text
		// is kept, and res_code stays 0.
		if (req.isDone && req.error == null)
		{
			Parse(req.stReturn, m_EnterAreaResponse);
		}
		else
		{
			m_EnterAreaResponse.error = req.error;
        }
		
		// Resetting the mode releases the wait loop in Access.
		m_Mode = EXEC_MODE.EM_NORMAL;
		return m_EnterAreaResponse;
	}

    #region ServerWebRequest　delegate section
    /// <summary>
    /// リクエストURL生成
    /// </summary>
    /// <param name="urlstr">リクエスト先</param>
    /// <returns></returns>
	protected static string getURL(string urlstr)
	{
		// The URL is the base URL with the endpoint name appended, e.g. stBaseURL +
		// "AllianceBreakaway.do".
		string url = ServerComWork.stBaseURL;
		
		url += urlstr;
			
		return url;
	}
	protected static WWWForm getForm(int type)
	{
		WWWForm form = new WWWForm();
		// A negative id leaves the form without an "area" field; area 3 sends area="3".
		if (type >= 0)
		{
            form.AddField("area", type.ToString());
        }
        return form;
    }
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, string urlstr)
	{
        string url = getURL(urlstr);
		WWWForm form = getForm(type);
		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.EnterArea, isTerminator, null, false);
		return req;
	}
    /// <summary>
    /// サーバーから返ってきたJSONを解析するメソッド
    /// </summary>
    /// <param name="jstr">返ってきたＪＳＯＮ</param>
    /// <param name="resp">解析したデータを保持するホルダーさん</param>
	public static void Parse(string jstr, EnterAreaResponse resp)
	{
		try
		{
            ServerSimpleJSON jsonObj = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> retDict = jsonObj.parse();
			// On a nonzero check code, res_code keeps its constructor value 0.
			int chk_code = ServerUtility.CheckResultCode(retDict, resp);
			if (chk_code != 0)
			{
				return;
			}
			// The key is stored before the conversion, so a missing "res_code" or a non-numeric
			// value yields an error such as "message:res_code".
			parsekey = "res_code";
			resp.res_code = System.Convert.ToInt32(retDict[ parsekey ]);
        }
		catch (Exception ex)
		{
			if (ex != null)
			{
                resp.error = ex.Message + ":" + parsekey;
            }
            else
            {
                resp.error = null;
            }
        }
    }

    /// <summary>
    /// Static, so it is shared by every call to Parse.
    /// </summary>
    public static string parsekey = string.Empty;

    /// <summary>
    /// ホルダークラス
    /// </summary>
	public class EnterAreaResponse : CIResponse
	{
		public EnterArea m_data;

        public EnterAreaResponse()
			: base()
		{
			// These defaults are what CoStart sees when parsing stops early.
			res_code = 0;
			error = string.Empty;
			m_data = new EnterArea();
		}
	}

    #endregion

    /// <summary>
    /// フェードアウトしてから指定したシーンに飛ぶメソッド
    /// </summary>
    /// <param name="next_scene">飛びたいシーンの名前</param>
    /// <returns></returns>
    private IEnumerator WaitFadeOut(string next_scene)
    {
        // The scene loads only after the 0.2 s black-out has run.
        FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);
        SceneTransitionScript.LoadLevel(next_scene);
    }
}
