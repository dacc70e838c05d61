/*
 * Drives the profile top screen: a startup coroutine decides whose profile to show from AppGlobal
 * and the ProfileContextScript statics, gets the data from a pending prefetch or a network
 * request, and fills the item panel. Which buttons appear depends on whether the shown user is the
 * local player. Tap handlers either pass a value to the next scene through AppGlobal or the
 * context statics and then change scene, or open a pop-up window and poll it each frame until it
 * closes. Comment edits are trimmed by ProcessComment and sent only when they differ from the
 * loaded text.
 */
using UnityEngine;
using System.Collections;
using System;
using COMMON_CONSTANT = _COMMON_CONSTANT;
using MISSION = Mission;
using System.Collections.Generic;

[AddComponentMenu("")]
public class ProfileTopApplicationScript : MonoBehaviour {
	protected enum EXEC_MODE : byte {
		EM_NORMAL,
		EM_SERVER_REQUEST,
		EM_ERROR,
		EM_MAX
	};

	protected EXEC_MODE				m_Mode = 0;

	// NetAccessScriptへのリンク
	public ProfileNetAccessScript	m_NetAccess;
	// UICommonへのリンク.
	public UIManager m_uiManager;
	// 別画面へ遷移するときに使用するメニュー
	protected GameObject			m_OuterUI;

	// プロフィールアイテムリンク
	public ProfileTopWindowItemScript		m_ItemScript;
	// ユーザーの基本データリクエスト
    protected ProfileNS.CNetUserProfileRequest      m_NetUserProfileRequest = new ProfileNS.CNetUserProfileRequest();
	// ユーザーのコメント設定
	protected ProfileNS.CNetUserProfileCommentSetRequest      m_NetUserCommentRequest = new ProfileNS.CNetUserProfileCommentSetRequest();

    // 領地スクロールリスト
    public UIScrollList m_ScrollList;
    // 領地スクロールスライダー
    public ArrowSliderScript m_ArrowSlider;

    // ユーザメッセージ
    public string m_PrevUserComment;
    public SystemTextFieldScript m_EditComment;

    // 戦歴ボタン
    public UIButton m_Historica;

    //! CPチェックボタン
    public UIButton m_CPCheck;

    // ****************************************************************
    // イテレータ
    // ****************************************************************
    private IEnumerator WaitPrefetch()
    {
        // Yields one frame at a time while the shared prefetch is busy, then takes its stored
        // result as this screen's profile request and resets the shared prefetch state.
        while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
        {
            yield return null;
        }

        m_NetUserProfileRequest = CProfileTopPrefetch.s_Result;
        CommonPrefetch.Reset();
        yield break;
    }

	private IEnumerator CoStart()
	{
        // Owner-only and other-only controls start hidden and the screen starts black, so nothing
        // is shown or tappable until InitItems decides which controls apply.
        if (m_ItemScript.m_ButtonMail)
        {
            m_ItemScript.m_ButtonMail.SetActive(false);                    
        }

        if( m_ItemScript.m_InputComment) {
            m_ItemScript.m_InputComment.SetActive( false );
        }

        if (m_ItemScript.m_ButtonProfileItem)
        {
            m_ItemScript.m_ButtonProfileItem.SetActive(false);
        }

        if (m_ItemScript.m_ButtonProfileSettings)
        {
            m_ItemScript.m_ButtonProfileSettings.SetActive(false);
        }

        if( m_CPCheck != null ) {
            m_CPCheck.gameObject.SetActive( false );
        }

        FadeManager.SetBlack();

		// プロフィールコンテキストからどのユーザーを見るべきか割り出して
		// 外部呼び出しに対応
		// まずはアプリケーションからのUserIDを取り出して...
		AppGlobal.RecvUserIDForProfile(ref ProfileContextScript.s_UserID);
		AppGlobal.RecvUserNameForProfile(ref ProfileContextScript.s_UserName);

        // If the context still holds the default ID -1 and an empty name, the local player's ID
        // from ServerComWork is pushed through the same AppGlobal slot and read back, so the local
        // player's own profile is shown.
        if ((ProfileContextScript.s_UserID == -1) && (ProfileContextScript.s_UserName.Length <= 0))
        {
            AppGlobal.SetUserIDForProfile(ServerComWork.userID);
            AppGlobal.RecvUserIDForProfile(ref ProfileContextScript.s_UserID);
        }

		// 参照した後はアプリケーションデータを-1にする
		AppGlobal.SetUserIDForProfile(-1);
        AppGlobal.SetUserNameForProfile(string.Empty);

        //! プリフェッチの処理が終わるまで待つ　
        if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE)
        {
            // A prefetch that has already started (mode not NONE) supplies the result; otherwise
            // the request is sent here by user ID and name. Without m_NetAccess no request is
            // made, and the default request object is what gets checked below.
            yield return StartCoroutine(WaitPrefetch());
        }
        else
        {
            if (m_NetAccess)
            {
                m_NetUserProfileRequest.Init(ProfileContextScript.s_UserID, ProfileContextScript.s_UserName);
                yield return StartCoroutine(m_NetAccess.Access(m_NetUserProfileRequest));
            }
        }

		// On a failed request the screen fades in at once and control goes to the city screen
		// through TapCity; nothing after this runs.
		if (m_NetUserProfileRequest.IsError()) {
            FadeManager.BlackIn( 0f );
			TapCity();
			yield break;
		}

        // ユーザIDを上書きしなくてはいけない.
        ProfileContextScript.s_UserID = m_NetUserProfileRequest.ResponseData.m_data.user_id;

        // 入力関係をロックする.
        if (m_uiManager)
        {
            // Input stays locked from here until the fade-in below has finished.
            m_uiManager.LockInput();
        }

        // Any nonzero town_visible value counts as true.
        ProfileContextScript.s_TownShow = (m_NetUserProfileRequest.ResponseData.m_data.town_visible == 0) ? false : true;
        
        // Must follow the s_UserID assignment above: InitItems picks buttons through
        // IsShowMyProfile, which compares s_UserID with the local ID, and a profile opened by name
        // alone still holds -1 until the response is applied.
        InitItems();

        if (m_NetUserProfileRequest.ResponseData.m_data.ban_comment != null)
        {
            // Any non-null ban comment starts the message coroutine in parallel without waiting
            // for it; an empty string is filtered out inside CoAccountBan.
            StartCoroutine(CoAccountBan());
        }

        FadeManager.BlackIn( 0.2f );

        // The 0.2 second wait matches the fade-in duration, so input is unlocked only once the
        // screen is fully shown.
        yield return new WaitForSeconds(0.2f);

        // 入力関係のロックを解除.
        if (m_uiManager)
        {
            m_uiManager.UnlockInput();
        }

		yield break;
	}

	// データが揃った段階でアイテムの初期化を行う
	private void InitItems()
	{
        // ヒストリカボタン
        if (m_NetUserProfileRequest.ResponseData.m_data.history_books == null || m_NetUserProfileRequest.ResponseData.m_data.history_books.Length <= 0)
        {
            // Hidden when the response has no history entries, whether the array is null or empty.
            m_Historica.gameObject.SetActive(false);
        }
        
        // プロフィールアイテム初期化
		if (m_ItemScript) {
			m_ItemScript.Set (m_NetUserProfileRequest.ResponseData.m_data);		
		}

        // 他人のプロフィールなら、コメント、変更ボタンは見えないように
        if (ProfileContextScript.IsShowMyProfile())
        {
            // Own profile: the comment input, item, settings and CP-check controls are shown, and
            // mail is hidden.
            if (m_ItemScript.m_ButtonMail)
            {
                m_ItemScript.m_ButtonMail.SetActive(false);  
            }
            
            if (m_ItemScript.m_InputComment)
            {
                m_ItemScript.m_InputComment.SetActive(true);
            }

            if (m_ItemScript.m_ButtonProfileItem) 
            {
                m_ItemScript.m_ButtonProfileItem.SetActive(true);
            }

            if (m_ItemScript.m_ButtonProfileSettings)
            {
                m_ItemScript.m_ButtonProfileSettings.SetActive(true);
            }

            if (m_CPCheck != null)
            {
                m_CPCheck.gameObject.SetActive(true);
            }

        }
        else
        {
            // Someone else's profile: the mail and item buttons are shown, while comment input,
            // settings and CP check are hidden.
            if (m_ItemScript.m_ButtonMail)
            {
                m_ItemScript.m_ButtonMail.SetActive(true);  
            }
            
            if (m_ItemScript.m_InputComment)
            {
                m_ItemScript.m_InputComment.SetActive(false);
            }


            if (m_ItemScript.m_ButtonProfileItem)
            {
                m_ItemScript.m_ButtonProfileItem.SetActive(true);
            }
            
            if (m_ItemScript.m_ButtonProfileSettings)
            {
                m_ItemScript.m_ButtonProfileSettings.SetActive(false);
            }

            if (m_CPCheck != null)
            {
                m_CPCheck.gameObject.SetActive(false);
            }
        }

        // The loaded comment goes through the same trimming as edits and is stored as the
        // baseline, so ProfileTopUserCommentChanged_dlgt sends a request only for text that
        // differs from it.
        m_EditComment.Text = ProcessComment(m_EditComment.Text);
        m_PrevUserComment = m_EditComment.Text;
	}

	// ****************************************************************
	// シーン初期化
	// ****************************************************************
	// Use this for initialization
	private void Start () {
		// BGM切り替え
		BGMManager.Play(BGMManager.RequestID.BGM_010);

        // UIデータ初期化
        StartCoroutine(CoStart());

        if (m_EditComment)
        {
            // Every edit of the comment field goes through ProfileTopUserCommentChanged_dlgt; the
            // hook is skipped when the field is not assigned.
            m_EditComment.SetValueChangedDelegate(ProfileTopUserCommentChanged_dlgt);
        }
	}

	//--------------------------------------
	//	ボタン処理
	//--------------------------------------
	// メニュー
	private void TapMenu()
	{
        // このまま呼ばれると、ややこしいことになるので、現在表示されているWindow－IDのシーンがすでに作られていないかチェック
        if (m_OuterUI != null)
        {
            // Returns when a window is already recorded, so repeated taps do not push the menu a
            // second time.
            return;
        }

		// アウターUIの設置
		UICommon	uicommon = GetComponent<UICommon>();
		
		if (uicommon) {
			// UICommon handles the menu through SendMessage; afterwards whichever GenericWindow
			// FindObjectOfType returns is taken as the menu window and kept in m_OuterUI.
			uicommon.SendMessage("PushOtherButton");
		}
		
		// アプリケーションに関連付けされたウインドウを取り出す
		GenericWindow outerWindow = FindObjectOfType(typeof(GenericWindow)) as GenericWindow;
		m_OuterUI = outerWindow ? outerWindow.gameObject : null;
		
		if (m_OuterUI == null) {
			return;
		}
		
	}
	//--------------------------------------
	// 都市へ
	//--------------------------------------
	private void TapCity()
	{
        UICommon uicommon = GetComponent<UICommon>();
        if (uicommon)
        {
            if (m_uiManager)
            {
                // Input is locked before the scene-change message so no further taps reach this
                // screen; without UICommon nothing happens and input stays unlocked. The map,
                // unit, alliance, mail and location handlers follow the same pattern.
                m_uiManager.LockInput();
            }
            
            uicommon.SendMessage("PushCityButton");
        }
	}
	//--------------------------------------
	// マップへ
	//--------------------------------------
	private void TapMap()
	{
		UICommon	uicommon = GetComponent<UICommon>();
		if (uicommon) {
            if (m_uiManager)
            {
                m_uiManager.LockInput();
            }

			uicommon.SendMessage("PushMapButton");
		}
	}

	//--------------------------------------
	// 出撃へ
	//--------------------------------------
	private void TapUnit()
	{
		UICommon	uicommon = GetComponent<UICommon>();
		if (uicommon) {
            if (m_uiManager)
            {
                m_uiManager.LockInput();
            }

			uicommon.SendMessage("PushUnitButton");
		}
	}

    // ****************************************************************
    // プロフィールアイテム
    // ****************************************************************
    private void TapProfileItem()
    {
        StartCoroutine(WaitFadeOut("ProfileItem"));
    }

    // ****************************************************************
    // プロフィール領地
    // ****************************************************************
    private void TapProfielTerritory()
    {
        // The shown user's ID is handed to the territory scene through the same AppGlobal slot
        // that CoStart reads.
        AppGlobal.SetUserIDForProfile(ProfileContextScript.s_UserID);
        StartCoroutine(WaitFadeOut("ProfileTerritory"));
    }

	//--------------------------------------
	// 同盟へ
	//--------------------------------------
	private void TapAlliance()
	{
		UICommon	uicommon = GetComponent<UICommon>();
		if (uicommon) {
            if (m_uiManager)
            {
                m_uiManager.LockInput();
            }
			
			// The alliance ID, tagged with "ProfileTop", is set only when profile data exists; the
			// alliance screen is requested either way.
			if (m_NetUserProfileRequest.ResponseData.m_data != null) {
            	AppGlobal.SetAllianceID( m_NetUserProfileRequest.ResponseData.m_data.alliance_id, "ProfileTop" );
			}
			
			uicommon.SendMessage("PushAllianceButton");
		}
	}

    // メールを送る
    private void TapMail()
    {
        UICommon uicommon = GetComponent<UICommon>();
        if (uicommon)
        {
            if (m_uiManager)
            {
                m_uiManager.LockInput();
            }
            
            if (m_NetUserProfileRequest.ResponseData.m_data != null)
            {
                // The mail target is the shown user's name, set only when profile data exists.
                AppGlobal.SetMailTarget(m_NetUserProfileRequest.ResponseData.m_data.user_name);
            }

            uicommon.SendMessage("PushMailButton");
        }
    }

    /// <summary>
    /// Starts prefetching the next scene's data, locks input and fades to black over 0.2 seconds.
    /// It then waits that long and loads the scene by name, without unlocking input.
    /// </summary>
    private IEnumerator WaitFadeOut(string next_scene)
    {
        //TopUIでプレロードをする
        CNetworkPrefetch.instance.Prefetch(next_scene);

        if (m_uiManager)
        {
            m_uiManager.LockInput();
        }

        FadeManager.BlackOut(0.2f);
        
        yield return new WaitForSeconds(0.2f);
        SceneTransitionScript.LoadLevel(next_scene);
    }

    // コメントの処理
    private string ProcessComment(string inputcomment)
    {
        // Keeps at most 8 lines, then cuts the text once its width passes 480 units, counting East
        // Asian wide characters as 2 and all others, newlines included, as 1. For example, 10
        // lines become the first 8; 241 wide characters reach 482 at index 240, so the first 240
        // (width 480) remain. Empty input splits into one empty string and comes back empty.
        string newcomment = string.Empty;
        string[] splitcomment = inputcomment.Split('\n');

        int length = Math.Min(splitcomment.Length, 8);
        int index = 0;
        
        for (index = 0; index < (length - 1); index++)
        {
            newcomment += splitcomment[index] + '\n';
        }
        // The last kept line gets no trailing newline, so lines beyond the eighth are dropped
        // without leaving an empty line behind.
        newcomment += splitcomment[index];
         
        int count = 0;
        for (index = 0; index < newcomment.Length; index++)
        {
            if (EasternAsianWidth.IsWide(newcomment[index]))
            {
                count += 2;
            }
            else
            {
                count++;
            }

            // The character that pushes the total past 480 is cut as well, so the result never
            // exceeds 480 units.
            if (count > 480)
            {
                newcomment = newcomment.Substring(0, index);
                break;
            }
        }

        return newcomment;
    }

    private void ProfileTopUserCommentChanged_dlgt()
    {
        if (m_EditComment == null)
        {
            return;
        }

        // The field is rewritten with the trimmed text; a request starts only when that text
        // differs from m_PrevUserComment, which is set when the profile loads and is not changed
        // here.
        string val = ProcessComment(m_EditComment.Text);
        m_EditComment.Text = val;
        if (m_PrevUserComment != val)
        {
            StartCoroutine(CoCommentChange(val));
        }
	}

    // 通信を行ってコメントを変更する
	private IEnumerator CoCommentChange(string newComment)
	{
        // Without m_NetAccess the new comment is not sent; the same request object is
        // re-initialized for each change.
        if (m_NetAccess)
        {
            m_NetUserCommentRequest.Init(newComment);
            yield return StartCoroutine(m_NetAccess.Access(m_NetUserCommentRequest));
        }
        yield break;
	}

	private void TapLocation()
	{
        UICommon uicommon = GetComponent<UICommon>();
        if (uicommon) 
        {
            if (m_uiManager)
            {
                m_uiManager.LockInput();
            }

            // The shown user's castle field becomes the map's jump target before the map button is
            // pushed.
            AppGlobal.fieldJumpID = m_NetUserProfileRequest.ResponseData.m_data.castle_field_id;

            uicommon.SendMessage("PushMapButton");
        }
	}

    private void TapProfileSetting()
    {
        StartCoroutine(WaitFadeOut("ProfileSettings"));
    }

    // 歴史選択ウィンドウ開く
    private IEnumerator CoSelectHistorica()
    {
        // Opens the history window at z -3.0 and hands it history_books; Init runs before the
        // window's Start, which builds the list from those records.
        GameObject window = Instantiate(ResourceManager.Load("SIM/Profile/ProfileHistoricaSelectWindow")) as GameObject;
        SceneManager.AppendSceneRoot(window);
        window.transform.position = new Vector3(0, 0, -3.0f);

        ProfileHistoricaSelectWindowScript script = window.GetComponent<ProfileHistoricaSelectWindowScript>();
        script.Init(m_NetUserProfileRequest.ResponseData.m_data.history_books);

        // Polls each frame until the window stops showing or a row has been tapped; a window
        // closed without a tap leaves SelectHistorica null.
        while (script.Status == PoleGenericWindowScript.GenericWindowStatus.SHOWING && script.SelectHistorica == null)
        {
            yield return null;
        }
        SIM_UserProfile.SIM_History ret_select = script.SelectHistorica;
        Destroy(window);
        script = null;
        window = null;

        // Only a selection passes its world and season IDs through the context statics to the
        // history scene; otherwise the profile screen stays as it is.
        if( ret_select != null )
        {
            ProfileContextScript.s_WorldID = ret_select.world_id;
            ProfileContextScript.s_SeasonID = ret_select.season_id;

            StartCoroutine( WaitFadeOut( "ProfileHistory" ) );
        }
    }

    private void TapHistorica()
    {
        StartCoroutine( CoSelectHistorica() );
    }

    private void TapCPCheck()
    {
        // Only the local player's own profile may open the CP check window, matching InitItems
        // hiding its button for others.
        if (!ProfileContextScript.IsShowMyProfile())
        {
            return;
        }
        
        GameObject window = Instantiate(ResourceManager.Load("SIM/CPPurchase/Prefabs/CPCheckingWindow")) as GameObject;
        SceneManager.AppendSceneRoot(window);
        window.transform.position = new Vector3(0, 0, -3.0f);

		CPCheckingWindowScript script = window.GetComponent<CPCheckingWindowScript>();
        script.Init(m_NetUserProfileRequest.ResponseData.m_data.resource);
    }

    private IEnumerator CoAccountBan()
    {
        // An empty ban comment opens no window.
        if (m_NetUserProfileRequest.ResponseData.m_data.ban_comment.Length <= 0)
        {
            yield break;
        }

        GameObject window = Instantiate(ResourceManager.Load("SIM/Profile/ProfileTopMessageWindow")) as GameObject;
        SceneManager.AppendSceneRoot(window);
        window.transform.position = new Vector3(0, 0, -3.0f);

        GenericWindow gwnd = window.GetComponentInChildren<GenericWindow> ();
        gwnd.m_Text = m_NetUserProfileRequest.ResponseData.m_data.ban_comment;

        PoleGenericWindowScript script = window.GetComponent<PoleGenericWindowScript>();

        // Waits until the message window stops showing, then destroys it; CoStart does not wait
        // for this coroutine.
        while (script.Status == PoleGenericWindowScript.GenericWindowStatus.SHOWING)
        {
            yield return null;
        }
        Destroy(window);
        yield break;
    }
}
