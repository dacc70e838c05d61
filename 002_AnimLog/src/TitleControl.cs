/*
 * Drives the title screen. Awake sets up the camera, the web view's URL and callback and the title
 * background. Start picks which buttons are visible from the service-end flag and from whether a
 * kcid and password are stored. Button callbacks either move to another scene through goNext or,
 * for start with a saved world, send an auth request. Delegate_AUTH, Delegate_LOGIN and
 * errDelegate set m_state from server replies, and Update polls m_state each frame to send the
 * login request, begin scene changes or recover after an error dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.IO.Compression;

/**
 * 
 * タイトルコントロール
 * 
 */
public class TitleControl : MonoBehaviour
{
	//メニューカメラ
    public Camera m_camera;
	// WebViewObjec
	public WebViewObject m_webView;

	/// <summary>
	/// Set only in Start, when the stored kcid or password is empty; it chooses between the
	/// new-player buttons and the returning-player buttons.
	/// </summary>
	private bool m_first_play;   // 初回起動か？

	// Menuボタン
	public GameObject m_ButtonInvite;
	public GameObject m_ButtonStart;
	public GameObject m_ButtonWorld;
	public GameObject m_ButtonOption;
	public GameObject m_ButtonNew;
	public GameObject m_ButtonHaveAccount;
	public GameObject m_BuildTime;
	public GameObject m_ButtonGroupNetdragon;
	public GameObject m_ButtonUserInfo;			// アカウント関連

	protected float m_time;
	protected float m_nextTime;
	protected bool  m_nextSequence;  // シーケンスをスキップするか
    protected StSeqResponse_AUTH m_StSeqResp_AUTH;
	protected BasePlayerLoginResponse m_StSeqResp_LOGIN;
	/// <summary>
	/// Filled by Delegate_LOGIN from the login reply and consumed by the GO_TO_SCENE state in
	/// Update.
	/// </summary>
	protected string m_nextScene = string.Empty;
	/// <summary>
	/// Set once a guarded button starts a transition or request. It is cleared only when an error
	/// dialog closes with OK, so the guarded buttons stay locked until then.
	/// </summary>
	protected bool m_go_next;
	
	// タイトル状態
	protected TITLE_STATE m_state;

	// データクリア
	public GameObject m_ClearButton;
    // ワールド名テキスト
    public GameObject m_world_text;


	// TRating
	public PackedSprite m_TRatingObj;
	public float m_rating_timer;	// TRatingの表示
	

	// 利用上注意
	public SpriteText textCaution;

	///////////////////////////////////////////////////
	///////////////////////////////////////////////////
	
	// 初期化
    void Awake()
    {
		AppGlobal.webBrowserBackScene = Application.loadedLevelName;
		// カメラ初期設定
        m_camera.orthographicSize = AppGlobal.GetStandardOrthographicSize();
		// When the web view invokes m_DlgtBlank, OpenBrowser_cb runs and calls OnTitleEnd on the
		// handler.
		m_webView.m_DlgtBlank = this.OpenBrowser_cb;
		// The server receives the client build through the version query parameter.
		m_webView.m_url = ServerComWork.stOpURL + "?version=" + BundleInfo.GetBuildVersion();

		m_time = 0.0f;

		//  通常はクリアボタンを隠しておく
		if (m_ClearButton != null)
		{
			AppUtil.ForceSetActiveRecursively(m_ClearButton, false);
			m_ClearButton = null;
		}
        GameObject Ttl_obj;
		Ttl_obj = ResourceManager.Load(AppGlobal.s_seq_resources_path + "TitleBG") as GameObject;
        Instantiate(Ttl_obj);		
    }

	// スタート
    void Start()
    {
		// Rゲージ非表示
		IndicatorView.Stop();
				BGMManager.Play(BGMManager.RequestID.BGM_000);
		FadeManager.BlackIn(0.2f);
		// ステータスバー表示
		NativeService.ShowStatusBar(true);
		// A UUID is taken from BundleInfo only when none is stored yet, so later launches keep the
		// same value.
		if (ServerComWork.UserPrefs.GetUUID() == string.Empty)
        {
            string uuid = BundleInfo.GetUUID();

			ServerComWork.UserPrefs.SetUUID(uuid);
			//ここでセーブしないとデータ上に記録されなくなる
			ServerComWork.UserPrefs.Save();
		}

		string kcid     = ServerComWork.UserPrefs.GetKCID();
		string password = ServerComWork.UserPrefs.GetPassword();
		int    world_id = ServerComWork.UserPrefs.GetWorldID();

		// After service end every play path is hidden and the option button stays. The user-info
		// button is shown only when the language is Japanese.
		if (AppGlobal.IsServiceEnd)
		{
			if (m_ButtonNew != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonNew, false);
			}
			if (m_ButtonHaveAccount != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonHaveAccount, false);
			}
			if (m_ButtonStart != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonStart, false);
			}
			if (m_ButtonWorld != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonWorld, false);
			}
			if (m_ButtonInvite != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonInvite, false);
			}
			if (m_world_text != null)
			{
				AppUtil.ForceSetActiveRecursively(m_world_text, false);
			}
			AppUtil.ForceSetActiveRecursively(textCaution.gameObject, false);
			if (m_ButtonOption != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonOption, true);
			}
			bool flag = MLTable.GetLanguage() == MLTable.Language.Japanese;
			if (m_ButtonUserInfo != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonUserInfo, flag);
			}
		}
		else
		{
			// ワールドデータを持たない場合	
			if (kcid == string.Empty || password == string.Empty)
			{
				m_first_play = true;
			}
			
			if (m_ButtonNew != null) 
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonNew, m_first_play );
			}
			if (m_ButtonHaveAccount != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonHaveAccount, m_first_play );
			}
			if (m_ButtonStart != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonStart, !m_first_play );
			}
            if (m_ButtonWorld != null)
            {
                AppUtil.ForceSetActiveRecursively(m_ButtonWorld, !m_first_play );
            }
			if (m_ButtonOption != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonOption, !m_first_play );
			}
			if (m_ButtonInvite != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonInvite, false );
			}
            if (m_world_text != null)
            {
                // The world name appears only for a returning player whose saved world id is
                // positive.
                AppUtil.ForceSetActiveRecursively(m_world_text, !m_first_play && world_id > 0);
            }
            // This reads the active state set just above, so the name lookup runs only when the
            // world text is visible.
            if (m_world_text.activeInHierarchy)
            {
                SystemText_ActiveScript actScript = m_world_text.GetComponent<SystemText_ActiveScript>();
                string worldName = ServerComWork.UserPrefs.GetWorldName();
                actScript.Text = worldName;
            }
            AppUtil.ForceSetActiveRecursively(textCaution.gameObject, m_first_play);
			if (m_ButtonUserInfo != null)
			{
				AppUtil.ForceSetActiveRecursively(m_ButtonUserInfo, false);
			}
		}

		// Pairs with the OnTitleEnd calls in goNext and OpenBrowser_cb.
		LormeniaNoahHandler.GetInstance().OnTitleStart();
		// ネットドラゴンボタンオフ
		m_ButtonGroupNetdragon.SetActive(false);
    }

	// 更新
    void Update()
    {
		switch (m_state )
		{
		// START and AUTH_WAIT do nothing; they wait for a button press or a response callback to
		// change m_state.
		case TITLE_STATE.START:
			break;
		case TITLE_STATE.AUTH_WAIT:
			break;
		// Entered from Delegate_AUTH when the account already has a user name. The state moves to
		// LOGIN_WAIT in the same frame, so the request is sent only once.
		case TITLE_STATE.LOGIN_REQ:
            // ネットワーク通信開始
            IndicatorView.Start();
            ServerWebAccessMain.Wakeup();

            // ログイン処理（
			ServerWebRequest req = BasePlayerLogin.callDelegate( true, this.Delegate_LOGIN, this.errDelegate );
			ServerWebAccessMain.Request(req);

			m_state = TITLE_STATE.LOGIN_WAIT;
			break;
		case TITLE_STATE.LOGIN_WAIT:
			break;
		// Switching to END in the same frame keeps the goNext coroutine from being started again
		// on the next frame.
		case TITLE_STATE.GO_TO_SCENE:
			StartCoroutine ( goNext(m_nextScene) );
			m_state = TITLE_STATE.END;
			break;
		case TITLE_STATE.GO_TO_REGIST_NAME:
			// REGIST_ACCOUNT is set by Delegate_AUTH for a new user; REGIST_NAME leads to name
			// entry instead of the opening.
			if (AppGlobal.start_seq_auth_type == AppGlobal.START_SEQ_AUTH_TYPE.REGIST_ACCOUNT)
            {
                //新規登録はオープニングに飛ばす
				StartCoroutine ( goNext( "OpeningStart") );
            }
			else
            {
				StartCoroutine(goNext("UserNameEntry"));
			}

			m_state = TITLE_STATE.END;
			break;
		case TITLE_STATE.END:
			// シーンコード内で何もしない
			break;
		case TITLE_STATE.ERROR:
			// Waits until the error dialog is closed with OK, then unlocks the buttons and shows
			// the web view again. AUTH_WAIT then idles until another button press.
			if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK)
            {
				m_go_next = false;
				m_state = TITLE_STATE.AUTH_WAIT;
                m_webView.Show();
			}
			break;
		}
        // ダイアログ表示中WebView非表示
		if ((ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY) && (m_webView != null) && m_webView.IsShow())
		{
			// Checked every frame whatever m_state is, so a dialog shown in any state hides the
			// web view.
			m_webView.Hide();
		}
	}

	///////////////////////////////////////////////////
	///////////////////////////////////////////////////
	
	// ボタンイベント
	private void StartButton_cb()
	{
		if (m_go_next == false)
		{
			int world_id = ServerComWork.UserPrefs.GetWorldID();
			// A saved world id other than 0 lets the player authenticate at once. With 0 the
			// player is sent to world selection first.
			if (world_id != 0)
			{
				m_webView.StopLoading();
				// ネットワーク通信開始
				IndicatorView.Start ();
				ServerWebAccessMain.Wakeup();
				
				string kcid = ServerComWork.UserPrefs.GetKCID();
				string password = ServerComWork.UserPrefs.GetPassword();
				MLTable.Language language = ServerComWork.UserPrefs.GetLanguage();
				string version = BundleInfo.GetBuildVersion();

				// Invite parameters from the native side are sent along with the auth request.
				string invite_cid    = NativeService.GetInviteParamCid();
				string invite_serial = NativeService.GetInviteParamSerial();
				
				// 送信データ設定
				ServerWebRequest req = StartSequenceReq.callDelegate_AUTH( true, world_id , kcid, password, language, version, invite_cid, invite_serial, 
				                                                      this.Delegate_AUTH, this.errDelegate );
				ServerWebAccessMain.Request( req );
				
				// 状態デ送信待ちに移行する
				m_state = TITLE_STATE.AUTH_WAIT;

			}
			else
			{
				AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.TITLE;
				StartCoroutine ( goNext( "WorldSelect" ) );
			}
			// Set in both branches, so a second press does nothing while the request or scene
			// change is pending.
			m_go_next = true;
		}
	}

	private void UserInfoButton_cb()
	{
		if (m_go_next == false)
		{
			AppGlobal.FromTitle = true;
			StartCoroutine ( goNext( "AccountTop" ) );
			m_go_next = true;
		}
	}

	// オプションボタン
	private void OptionButton_cb()
	{
        if( m_go_next == false)
        {
            StartCoroutine( goNext( "Option" ) );
            m_go_next = true;
        }
	}
	
	// ワールドゼレクトボタン
	private void WorldButton_cb()
	{
        if (m_go_next == false)
        {
            m_go_next = true;
	        AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.TITLE;
	
            StartCoroutine( goNext( "WorldSelect" ) );
        }
	}

	// 招待ボタン
	private void InviteButton_cb()
	{
        // This leaves m_go_next unchanged, so the button can be pressed again and the title scene
        // stays loaded.
        if (m_go_next == false)
        {
            // Webブラウザ起動のみ !
            BundleInfo.OpenURL(AppGlobal.m_invite_url);
        }
	}

	// 「はじめからあそぶ」ボタン
	private void NewButton_cb()
	{
		if (m_go_next == false)
		{
			m_go_next = true;
			string kcid = ServerComWork.UserPrefs.GetKCID();
			string password = ServerComWork.UserPrefs.GetPassword();
			// Without a stored kcid and password the player goes to KCIDEntry, marked as coming
			// from the new-game button; otherwise the player goes straight to world selection.
			if (kcid == string.Empty || password == string.Empty)
			{
				AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.TITLE_NEW;
				StartCoroutine(goNext("KCIDEntry"));
			}
			else
			{
				StartCoroutine(goNext("WorldSelect"));
			}
		}
	}

    /// <summary>
    /// Unlike the other scene buttons, this neither checks nor sets m_go_next.
    /// </summary>
    private void HaveAccountButton_cb()
    {
        AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.TITLE_HAVE_ACCOUNT;
        StartCoroutine(goNext("KCIDEntry"));
    }

	// インフォメーションボタン
	private void InfoButton_cb()
	{
        BundleInfo.OpenURL( ServerComWork.stUseragreeURL );
	}

	// WebBrowser閉じた時
	private void OpenBrowser_cb()
	{
		LormeniaNoahHandler.GetInstance().OnTitleEnd();
	}

	///////////////////////////////////////////////////
	///////////////////////////////////////////////////

	// フェード処理込みのシーン遷移
	private IEnumerator goNext( string nextScene ) 
	{
        // Fades to black over 0.2 seconds, hides the web view and starts prefetch for the target
        // scene. It then waits the same 0.2 seconds so the fade completes before hiding the status
        // bar and loading the scene.
        LormeniaNoahHandler.GetInstance().OnTitleEnd();

		// フェードおわり２
		FadeManager.BlackOut(0.2f);
		// 披バックシーンで隠しているWebViewを飛び先で必要なシーンもあるのでここで非表示にしておく
		if (m_webView != null)
		{
			m_webView.Hide();
		}
		// ネットワーク
		CNetworkPrefetch.instance.Prefetch( nextScene );
		yield return new WaitForSeconds(0.2f);
		
		//ステータスバー消去
		NativeService.ShowStatusBar(false);
		SceneTransitionScript.LoadLevel(nextScene);
	}
	

	// STSEQ_AUTH:レスポンスを解析
	private CIResponse Delegate_AUTH( ServerWebRequest req )
	{
		// A nonzero res_code sends Update into ERROR. On zero, the user id and server addresses
		// are stored and the next state is picked: is_new_user 1 leads to the opening,
		// exist_user_name 1 leads to login, and anything else leads to name entry.
		m_StSeqResp_AUTH = new StSeqResponse_AUTH();
		StartSequenceReq.Parse_AUTH( req.stReturn, m_StSeqResp_AUTH );

		if ( m_StSeqResp_AUTH.res_code != 0 )
		{
			m_state = TITLE_STATE.ERROR;
		}
		else
		{
			// ユーザ情報を保管する
			ServerComWork.SetAuthInfo( m_StSeqResp_AUTH.m_data.user_id, 
			                           m_StSeqResp_AUTH.m_data.sim_fqdn,
			                           m_StSeqResp_AUTH.m_data.act_fqdn,
			                           m_StSeqResp_AUTH.m_data.act_port,
			                           "" );

			// ログインシーケンスを実行
			if( m_StSeqResp_AUTH.m_data.is_new_user == 1 )
			{
				// 名称未登録　→会話シーケンスから開始
				m_state = TITLE_STATE.GO_TO_REGIST_NAME;
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.REGIST_ACCOUNT;
			}
			else if( m_StSeqResp_AUTH.m_data.exist_user_name == 1 )
			{
				// LOGIN APIコール
				m_state = TITLE_STATE.LOGIN_REQ;
			}
			else
			{
				// 名称未登録　→会話シーケンスから開始
				m_state = TITLE_STATE.GO_TO_REGIST_NAME;
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.REGIST_NAME;
			}

			// キャンペーン情報を取得する。
			NativeService.ClearInviteCode();
			string campaign_cid    = NativeService.GetInviteParamCid();
			string campaign_serial = NativeService.GetInviteParamSerial();

			AppGlobal.Init();
		}

		// ネットワーク通信終了
		IndicatorView.Stop ();

		// The parsed response is returned whether or not it failed, after the busy indicator is
		// stopped.
		return m_StSeqResp_AUTH;
	}
	

	// STSEQ_LOGIN:レスポンスを解析
	private CIResponse Delegate_LOGIN( ServerWebRequest req )
	{
		// On success the reply's start_seq chooses the target scene through StartSequenceReq, and
		// the server's real and game times become ServerWebAccessMain's base times.
		m_StSeqResp_LOGIN= new BasePlayerLoginResponse();
		BasePlayerLogin.Parse ( req.stReturn, m_StSeqResp_LOGIN );
		
		if ( m_StSeqResp_LOGIN.res_code != 0 )
		{
			m_state = TITLE_STATE.ERROR;
		}
		else
		{
			m_nextScene = StartSequenceReq.GetLoginNextScene( m_StSeqResp_LOGIN.m_loginInfo.start_seq );

            // Only start_seq 6 sets AppGlobal.start_seq_opening_gacha_after.
            if (m_StSeqResp_LOGIN.m_loginInfo.start_seq == 6)
            {
                AppGlobal.start_seq_opening_gacha_after = true;
            }

            m_state = TITLE_STATE.GO_TO_SCENE;

			ServerWebAccessMain.BaseRealTime = m_StSeqResp_LOGIN.m_loginInfo.real_tm_msec;
			ServerWebAccessMain.BaseGameTime = m_StSeqResp_LOGIN.m_loginInfo.game_tm_sec;
		}
		
		// ネットワーク通信終了
		IndicatorView.Stop ();

		return m_StSeqResp_LOGIN;
	}
	
	// 通信エラー
	private void errDelegate( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		// Any communication error lands in ERROR, fatal or not; the type and isFatal arguments are
		// not examined.
		m_state = TITLE_STATE.ERROR;
		// ネットワーク通信終了
		IndicatorView.Stop ();
	}


	public void ClearPrefs()
	{
	}

	/// <summary>
	/// ネットドラゴンボタン押下
	/// </summary>
	private void NetdragonButtonPlatform_cb()
	{
		// These three callbacks pass straight to NativeService; Start deactivates
		// m_ButtonGroupNetdragon.
		NativeService.NdEnterPlatform();
	}
	/// <summary>
	/// ネットドラゴンボタン押下
	/// </summary>
	private void NetdragonButtonAppBBS_cb()
	{
		NativeService.NdEnterAppBBS();
	}
	/// <summary>
	/// ネットドラゴンボタン押下
	/// </summary>
	private void NetdragonButtonFeedback_cb()
	{
		NativeService.NdUserFeedback();
	}
}
