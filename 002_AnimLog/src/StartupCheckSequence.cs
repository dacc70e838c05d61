/*
 * Runs a startup check against the server and routes the app according to its answer. Start sets
 * the state to START. Update then wakes the web access layer, sends the check request and waits in
 * CONNECT. The check_dlgt callback parses the reply and moves the state to MAINTENANCE, ERROR or
 * NEXT. NEXT loads the LoadAsset scene, ERROR waits for the error dialog to be acknowledged, and
 * MAINTENANCE waits for PushRetryButton to restart from START. While an error dialog is displayed,
 * the web view is hidden each frame.
 */
using UnityEngine;

public class StartupCheckSequence : MonoBehaviour
{
    /// <summary>
    /// WAIT, CONNECT and MAINTENANCE do nothing in Update. They hold until the callback or the
    /// retry button changes the state.
    /// </summary>
    protected enum State
    {
        WAIT = 0,
        START = 1,
        CONNECT = 2,
        MAINTENANCE,
        ERROR,
        NEXT,
    }
    protected State m_state;
    protected SeqStartupCheck.Response m_resp;
    /// <summary>
    /// Shows the maintenance or redirect pages. Every use checks it for null, so it may be left
    /// unassigned.
    /// </summary>
    public WebViewObject	m_webView;			// refer for img
    /// <summary>
    /// Activated only on the maintenance reply, and hidden again by PushRetryButton.
    /// </summary>
    public GameObject		m_retry_button;		// retry button

	//---------------------------------------------------------
	// サイドパネル
	//---------------------------------------------------------
	private SidePanelScript m_SidePanelScript;

    // -----------------------------------------------------------------------
    // パラメータ解析関数
    // -----------------------------------------------------------------------
    protected CIResponse check_dlgt(ServerWebRequest req)
    {

        // Called with the server reply. It stops the busy indicator started when the request was
        // sent, then parses the JSON into a fresh response kept in m_resp.
        IndicatorView.Stop();

        m_resp = new SeqStartupCheck.Response();

        // json string から 解析
        SeqStartupCheck.Parse(req.stReturn, m_resp);

        // エラー判定
        bool bCheckError = ServerWebAccessMain.IsErrorErrorCode(m_resp.res_code);
        // Code -4 is tested before the generic error check, so it leads to MAINTENANCE even if
        // IsErrorErrorCode also flags it. The user's language value is used as the index into
        // maintenance_url.
        if (m_resp.res_code == -4)
        {
            if (m_webView != null)
            {
                int lang = (int)ServerComWork.UserPrefs.GetLanguage();
                m_webView.LoadURL(m_resp.data.maintenance_url[lang] );			// LoadFromBuffer でも OK
                m_webView.Show();
            }

            if (m_retry_button != null)
            {
                m_retry_button.SetActive(true);
            }

            m_state = State.MAINTENANCE;
        }
        else if (bCheckError == true)
        {
            // エラーになっている。
            m_state = State.ERROR;
        }
        else
        {
            // A value of zero or less shows the redirect page with the bottom margin set to 0 and
            // re-applied through SetRect, then ends in ERROR.
            if (m_resp.data.is_starting <= 0)
            {
                // 通信処理をリダイレクトで終了してしまったパターン。
                if (m_webView != null)
                {
                    m_webView.m_bottomMargin = 0;
                    m_webView.SetRect();
                    m_webView.LoadURL(m_resp.data.redirect_url);			// LoadFromBuffer でも OK
                    m_webView.Show();
                }

                m_state = State.ERROR;
            }
            else
            {
                // Stores the bundle URLs and flags in globals for later scenes. kc1_flg has three
                // outcomes: 1 sets IsLinkKC1, 2 sets IsSucceedKC1, and any other value sets
                // neither.
                ServerComWork.stBundleURL = m_resp.data.url;
                ServerComWork.stBundleURLFull = m_resp.data.url_full;

                AppGlobal.IsLinkSancon  = m_resp.data.sancon_flg != 0;
                AppGlobal.IsLinkValon   = m_resp.data.valon_flg != 0;
                AppGlobal.IsLinkKC1     = m_resp.data.kc1_flg == 1;
                AppGlobal.IsSucceedKC1  = m_resp.data.kc1_flg == 2;
                AppGlobal.IsServiceEnd  = m_resp.data.service_end_flg != 0;
                AppGlobal.IsCpEnd       = m_resp.data.cp_end_flg != 0;

                // 解析成功。
                m_state = State.NEXT;
            }
        }
        return m_resp;
    }

    void Start()
    {
        // Starting in START makes the first Update send the request.
        m_state = State.START;

		//---------------------------------------------------------
		// 「戻る」シーン記憶
		//---------------------------------------------------------
		AppGlobal.webBrowserBackScene = Application.loadedLevelName;
		
		//---------------------------------------------------------
		// サイドパネルカラー初期設定
		//---------------------------------------------------------
		m_SidePanelScript = FindObjectOfType(typeof(SidePanelScript)) as SidePanelScript;
		// The side panel is optional. It is set to black here and back to white before leaving on
		// NEXT.
		if (m_SidePanelScript)
		{
			m_SidePanelScript.SetColor(Color.black);
		}
    }
    protected void Update()
    {
        switch (m_state)
        {
            case State.WAIT:
                break;
            case State.START:
                // Builds the request with the language and the build version. check_dlgt runs when
                // the reply arrives and moves the state on from CONNECT.
                ServerWebAccessMain.Wakeup();

                // 情報開示サーバーに、起動チェックを行う。
                string build_ver = BundleInfo.GetBuildVersion();

                ServerWebRequest request = SeqStartupCheck.callDelegate(true, (req) => check_dlgt(req), null, (int)ServerComWork.UserPrefs.GetLanguage(), build_ver);
                ServerWebAccessMain.Request(request);
                IndicatorView.Start();

                m_state = State.CONNECT;
                break;
            case State.CONNECT:
                break;
            case State.ERROR:
                // After the user closes the error dialog with OK, the state parks in WAIT and the
                // web view is shown again. Nothing restarts the check from this state.
                if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK)
                {
                    m_state = State.WAIT;

                    if (m_webView != null)
                    {
                        m_webView.Show();
                    }
                }
                break;
            case State.NEXT:
				//---------------------------------------------------------
				// サイドパネルカラー初期設定
				//---------------------------------------------------------
				if (m_SidePanelScript)
				{
					m_SidePanelScript.SetColor(Color.white);
				}

                // Switching to WAIT right after loading keeps the scene load from being requested
                // again on later frames.
                SceneManager.LoadLevel("LoadAsset");
                m_state = State.WAIT;
                break;
			case State.MAINTENANCE:
                break;

            default:
                break;
        }

        // This check runs every frame in any state, so an open error dialog is not covered by the
        // web view.
        if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
        {
            if (m_webView != null)
            {
                if (m_webView.IsShow() == true)
                {
                    m_webView.Hide();
                }
            }
        }

    }
    /// <summary>
    /// Returning to START makes the next Update resend the check. The retry button and web view
    /// stay hidden until a new reply arrives.
    /// </summary>
    public void PushRetryButton()
    {
        m_state = State.START;

        if (m_retry_button != null)
        {
            m_retry_button.SetActive(false);
        }
        if (m_webView != null)
        {
            if (m_webView.IsShow() == true)
            {
                m_webView.Hide();
            }
        }
    }
}
