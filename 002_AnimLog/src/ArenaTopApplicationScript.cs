/*
 * Runs the arena top screen, where the player scrolls through arena modes and opens each mode's
 * list, ranking, report, shop or unit window. Start launches CoStart, which fetches the arena
 * state or adopts a prefetched result, then Init builds one scroll item per open or force-opened
 * mode. Each mode lookup chains two tables: s_ModeInfoID maps the item's ArenaDefine.Mode to a
 * SIM_Arena.MODE, and s_ModeInfo gives that mode's settings. OnSelect configures the buttons for
 * the nearest item. Navigation handlers store the mode's transition flag in AppGlobal, which lets
 * Init reselect that mode on return.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Arena/ArenaTop/Application")]
public class ArenaTopApplicationScript : MonoBehaviour
{
    /// <summary>
    /// Fixed per-mode settings, one instance per SIM_Arena.MODE in s_ModeInfo, read by CreateItem,
    /// OnSelect and the navigation handlers.
    /// </summary>
    public class ModeInfo
    {
        public bool m_IsValidRanking;       // ランキングアイコンが有効か
        public bool m_IsForceOpen;          // 解放状態に関わらず強制解放 
        public ushort m_ListButtonTitleID;  // リストボタンタイトルのMLID
        public string m_ListSceneName;      // リストシーン名
        public AppGlobal.ArenaTransition m_TransitionFlag; // シーン遷移時遷移タイプフラグ
        public PRIZE_TYPE m_PrizeType;      // 景品タイプ
        public CONFIRM_TYPE m_ConfirmType;   // 確認タイプ

        // ----------------------------------------------------
        // コンストラクタ
        // ----------------------------------------------------
        public ModeInfo(ushort _list_button_title_id, string _list_scene_name, AppGlobal.ArenaTransition _transition_flag, PRIZE_TYPE _prize_type, bool _is_force_open, bool _is_valid_ranking, CONFIRM_TYPE _confirm_type) 
        {
            m_ListButtonTitleID = _list_button_title_id;
            m_ListSceneName = _list_scene_name;
            m_TransitionFlag = _transition_flag;
            m_PrizeType = _prize_type;
            m_IsForceOpen = _is_force_open;
            m_IsValidRanking = _is_valid_ranking;
            m_ConfirmType = _confirm_type;
        }
    }

    // ----------------------------------------------------
    // メンバ変数
    // ----------------------------------------------------
    public GameObject m_ScrollItem; // スクロールアイテム
    public ShopUIScrollList m_ScrollList;   // スクロール
    public UIButton m_ScrollLeftButton;     // スクロール左ボタン
    public UIButton m_ScrollRightButton;    // スクロール右ボタン
    public UIButton m_DuelButton;           // 挑戦ボタン
    public UIButton m_UnitButton;           // ユニットボタン
    public UIButton m_PrizeButton;          // 景品ボタン
    public UIButton m_PurchaseButton;       // 景品購入ボタン
    public UIButton m_RankingButton;        // ランキングボタン
    public ReportTextAreaSystemScript m_InfoMessage;     // 情報メッセージ
    public SimpleSpriteSystemFont m_ModeTitle;  // モードタイトル
    public ReportTextAreaSystemScript m_ModeMessage;    // モードメッセージ
    [SerializeField] protected UIButton m_LevelButton;
    [SerializeField] protected ArenaDebrisLevelDialog m_LevelDialog;

    /// <summary>
    /// Decides which of the prize and purchase buttons OnSelect shows; NONE hides both.
    /// </summary>
    public enum PRIZE_TYPE
    {
        NONE,
        PRIZE,
        PURCHASE,
    };
    /// <summary>
    /// UNIT makes OnSelect show the unit button, BOSS_LEVEL the level button, NONE neither.
    /// </summary>
    public enum CONFIRM_TYPE
    {
        NONE,
        UNIT,
        BOSS_LEVEL,
    };

    // 切り替え
    public readonly Dictionary<ArenaDefine.Mode, SIM_Arena.MODE> s_ModeInfoID = new Dictionary<ArenaDefine.Mode, SIM_Arena.MODE>()
    {
        { ArenaDefine.Mode.RANK, SIM_Arena.MODE.RANK },
        { ArenaDefine.Mode.EVENT, SIM_Arena.MODE.EVENT },
        { ArenaDefine.Mode.FREE, SIM_Arena.MODE.FREE },
        { ArenaDefine.Mode.TRIAL, SIM_Arena.MODE.TRIAL },
        { ArenaDefine.Mode.TRIAL_EVENT, SIM_Arena.MODE.TRIAL },
        { ArenaDefine.Mode.RAID, SIM_Arena.MODE.RAID },
        { ArenaDefine.Mode.NUIGULUMAR_Z, SIM_Arena.MODE.RAID },
        { ArenaDefine.Mode.DEBRIS_RAID, SIM_Arena.MODE.DEBRIS_RAID },
    };
    /// <summary>
    /// Constructor arguments run title MLID, list scene, transition flag, prize type, force-open,
    /// ranking, confirm type, which is not the field order. Because s_ModeInfoID folds TRIAL_EVENT
    /// into TRIAL and NUIGULUMAR_Z into RAID, each variant shares its base mode's entry here. A
    /// mode missing from either table makes lookups throw KeyNotFoundException. For example, TRIAL
    /// and DEBRIS_RAID are not force-opened, so their items appear only when the server marks them
    /// open.
    /// </summary>
    public readonly Dictionary<SIM_Arena.MODE, ModeInfo> s_ModeInfo = new Dictionary<SIM_Arena.MODE, ModeInfo>()
	{
		{ SIM_Arena.MODE.RANK, new ModeInfo(1178, "DuelList", AppGlobal.ArenaTransition.Rank, PRIZE_TYPE.PURCHASE, true, true, CONFIRM_TYPE.UNIT) },
		{ SIM_Arena.MODE.EVENT, new ModeInfo(1178, "DuelList", AppGlobal.ArenaTransition.Event, PRIZE_TYPE.PRIZE, true, true, CONFIRM_TYPE.UNIT) },
		{ SIM_Arena.MODE.FREE, new ModeInfo(1178, "DuelList", AppGlobal.ArenaTransition.Free, PRIZE_TYPE.NONE, true, false, CONFIRM_TYPE.UNIT) },
		{ SIM_Arena.MODE.TRIAL, new ModeInfo(1244, "TrialList", AppGlobal.ArenaTransition.Trial, PRIZE_TYPE.NONE, false, false, CONFIRM_TYPE.NONE) },
		{ SIM_Arena.MODE.RAID, new ModeInfo(1237, "RaidList", AppGlobal.ArenaTransition.Raid, PRIZE_TYPE.PURCHASE, true, true, CONFIRM_TYPE.NONE) },
        { SIM_Arena.MODE.DEBRIS_RAID, new ModeInfo(1252, "DebrisRaidList", AppGlobal.ArenaTransition.DebrisRaid, PRIZE_TYPE.PURCHASE, false, false, CONFIRM_TYPE.BOSS_LEVEL) },
    };

    public ShopNetAccessScript m_NetAccess; // ネットアクセス

    /// <summary>
    /// WaitPrefetch replaces this object with the prefetched one, so its data is valid only after
    /// CoStart's fetch step.
    /// </summary>
    protected CNetArenaTop m_NetArenaTop = new CNetArenaTop();     // アリーナトップ画面情報

    /// <summary>
    /// OnSelect clears this item's highlight before choosing a new one, so at most one item is lit.
    /// </summary>
    protected ArenaModeItemScript m_CurrentSelect;     // 現在の選択アイテム

    // ----------------------------------------------------
    // アリーナトップネットアクセスクラス
    // ----------------------------------------------------
    public class CNetArenaTop : Shop.INetAccessRequest
    {
        protected SimArenaResponse m_Response = new SimArenaResponse();    // アリーナトップ画面情報
        public SimArenaResponse ResponseData { get { return m_Response; } }
	    
	    public override CIResponse GetCIResponse(){ return( m_Response ); }
        /// <summary>
        /// Adapter used by ShopNetAccessScript.Access. The request is built by
        /// SIM_Arena.callDelegate, and the reply dictionary is parsed into m_Response.
        /// </summary>
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { return (SIM_Arena.callDelegate(true, dlgt)); }
        public override void Parse(Dictionary<string, object> dict) { m_Response.Parse(dict); }
    }

    // カレントアイテム取得
    private ArenaModeItemScript GetCurrentSelect()
    {
        // Returns null when there is no list or no nearest item. The tap handlers read .Mode from
        // the result directly.
        if (m_ScrollList == null)
        {
            return null;
        }
        var index = m_ScrollList.GetNearestItem();
        if (index == null)
        {
            return null;
        }
        return index.gameObject.GetComponent<ArenaModeItemScript>();
    }

    // アイテム生成
    private void CreateItem(ref GameObject _initialize_item, bool _force_initialize, ArenaDefine.Mode _mode, SIM_Arena.SIM_ModeInfo _sim_mode_info)
    {
        // Goes through both tables, so variant modes such as TRIAL_EVENT get their base mode's
        // settings.
        var mode_info = s_ModeInfo[s_ModeInfoID[_mode]];

        // A force-open flag shows the item even when the server says the mode is closed.
        if (mode_info.m_IsForceOpen || _sim_mode_info.is_open == true)
        {
		    var item = Instantiate(m_ScrollItem) as GameObject;
		    if (item != null)
		    {
		        var item_script = (ArenaModeItemScript)item.GetComponent<ArenaModeItemScript>();
                // An item whose Init rejects the data is destroyed and never joins the list.
                if (item_script != null && item_script.Init(_mode, _sim_mode_info) == true)
                {
                    m_ScrollList.AddItem(item);
                    // The first created item becomes the default. A later item whose flag is set
                    // replaces it. For example, with transition Raid, the rank item is chosen
                    // first and then replaced by the raid item. If the flagged mode produced no
                    // item, the first item stays.
                    if (_force_initialize == true || _initialize_item == null)
                    {
                        _initialize_item = item;
                    }
                }
                else
                {
    			    Destroy(item);
                }
		    }
        }
    }

    // 初期化
    private void Init()
    {
        // Init runs only after a successful fetch, so the response data is filled in.
        var m_info = m_NetArenaTop.ResponseData.data;

        // ----------------------------------------------------
        // 情報メッセージ設定
        // ----------------------------------------------------
        m_InfoMessage.AddString(m_info.info);

        // ----------------------------------------------------
        // リスト初期化
        // ----------------------------------------------------
        
        var transition_flag = AppGlobal.GetArenaTransition();

        // ユーザーが選択可能な初期化フラグ
        // 上記以外の状態で初期化を行った場合は先頭に初期化
        GameObject initialize_item = null;

        // ランク
        var f1 = transition_flag == AppGlobal.ArenaTransition.Rank;
        // The order of these calls fixes the scroll order: rank, event, free, trial, raid, debris
        // raid.
        CreateItem(ref initialize_item, f1, ArenaDefine.Mode.RANK, m_info.rank_info);

        // 特別討伐戦
        var f2 = transition_flag == AppGlobal.ArenaTransition.Event;
        CreateItem(ref initialize_item, f2, ArenaDefine.Mode.EVENT, m_info.event_info);

        // フリー
        var f3 = transition_flag == AppGlobal.ArenaTransition.Free;
        CreateItem(ref initialize_item, f3, ArenaDefine.Mode.FREE, m_info.free_info);

        // 鬼人襲来戦
        var f4 = transition_flag == AppGlobal.ArenaTransition.Trial;
        // A trial flagged as an event uses TRIAL_EVENT. It still maps to the TRIAL settings but
        // lets the item tell the two apart.
        var t4 = m_info.trial_info.is_event == true ? ArenaDefine.Mode.TRIAL_EVENT : ArenaDefine.Mode.TRIAL;
        CreateItem(ref initialize_item, f4, t4, m_info.trial_info);

        // レイド戦
        var f5 = transition_flag == AppGlobal.ArenaTransition.Raid;
        var t5 = m_info.is_ngz == true ? ArenaDefine.Mode.NUIGULUMAR_Z : ArenaDefine.Mode.RAID;
        CreateItem(ref initialize_item, f5, t5, m_info.raid_info);

        // 戦隊戦レイド戦
		var f6 = transition_flag == AppGlobal.ArenaTransition.DebrisRaid;
		CreateItem(ref initialize_item, f6, ArenaDefine.Mode.DEBRIS_RAID, m_info.debris_info);
        // The level dialog receives the debris list here, before TapLevelCheck can open it.
        m_LevelDialog.Setup(m_info.debris_list);

        // フラグ設定
        AppGlobal.ArenaTrialOpen = m_info.trial_info.is_open;
        // These flags copy the server's raw open state and ignore force-open. A force-opened rank
        // item can be visible while ArenaRankOpen is false.
        AppGlobal.ArenaRaidOpen = m_info.raid_info.is_open;
        AppGlobal.ArenaDebrisRaidOpen = m_info.debris_info.is_open;
        AppGlobal.ArenaRankOpen = m_info.rank_info.is_open;
        AppGlobal.ArenaFreeOpen = m_info.free_info.is_open;
        AppGlobal.ArenaEventOpen = m_info.event_info.is_open;

        // アイテムが無い場合は初期開示はしない
        if (initialize_item != null)
        {
            // リスト初期化
            var item_container = initialize_item.GetComponent<UIListItemContainer>();
            // Scrolling alone does not refresh the buttons, so OnSelect is called explicitly
            // afterward. With no items, both steps are skipped and the buttons keep their scene
            // defaults.
            m_ScrollList.ScrollToItem(item_container, 0);
            OnSelect();
        }
    }

    /// <summary>
    /// Polls once per frame until the shared prefetch finishes, then adopts its result.
    /// </summary>
    IEnumerator WaitPrefetch()
    {
        while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
        {
            yield return null;
        }

        // The prefetched request replaces the one created with this object, including any error
        // state that CoStart checks next.
        m_NetArenaTop = CArenaPrefetch.s_Result;

        // Resetting the prefetch state makes later entries to this screen fetch on their own
        // unless a new prefetch is started.
        CommonPrefetch.Reset();
    }

    // ----------------------------------------------------
    // Coroutine関数
    // ----------------------------------------------------
    IEnumerator CoStart()
    {
        BGMManager.Play(BGMManager.RequestID.BGM_010);
        FadeManager.SetBlack();
        // NONE means no prefetch was started, so this screen does its own request. Any other mode
        // means one was started, possibly by WaitFadeOut on the previous screen.
        if (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.NONE)
        {
            yield return StartCoroutine(m_NetAccess.Access(m_NetArenaTop));
        }
        else
        {
            yield return StartCoroutine(WaitPrefetch());
        }

        // エラー
        if (m_NetArenaTop.IsError())
        {
            // On error, the screen leaves through UICommon's city button handler, and Init never
            // runs.
            GetComponent<UICommon>().SendMessage("PushCityButton");
            yield break;
        }

        Init();

        // 操作禁止
        if (UIManager.instance)
        {
            // Input stays locked through the 0.2 s fade-in so the list cannot be used while the
            // screen is still black.
            UIManager.instance.LockInput();
        }

        FadeManager.BlackIn(0.2f);
        yield return new WaitForSeconds(0.2f);

        // 操作可能
        if (UIManager.instance)
        {
            UIManager.instance.UnlockInput();
        }
    }

    // ----------------------------------------------------
    // MonoBehaviour関数
    // ----------------------------------------------------
    void Start()
    {
        StartCoroutine( CoStart() );
    }

    // ----------------------------------------------------
    // コールバック関数
    // ----------------------------------------------------
    private void TapMenu()
    {
        UICommon script = GetComponent<UICommon>();
        if (script)
        {
            script.SendMessage("PushOtherButton");
        }
    }
    private void TapList()
    {
        // Every navigation handler resolves the current item's settings the same way, through both
        // tables.
        var mode = s_ModeInfoID[GetCurrentSelect().Mode];
        ModeInfo info = s_ModeInfo[mode];

        // The stored transition flag lets the destination scene, and later Init on return, know
        // which mode was active.
        NextScene(info.m_ListSceneName, info.m_TransitionFlag);
    }
    private void TapRanking()
    {
        var mode = s_ModeInfoID[GetCurrentSelect().Mode];
        ModeInfo info = s_ModeInfo[mode];

        NextScene("Ranking", info.m_TransitionFlag);
    }
    /// <summary>
    /// Returns the current mode's transition flag, for example Trial for both TRIAL and TRIAL_EVENT
    /// items.
    /// </summary>
    private AppGlobal.ArenaTransition CurrentTransition()
    {
        var mode = s_ModeInfoID[GetCurrentSelect().Mode];
        ModeInfo info = s_ModeInfo[mode];

        return (info.m_TransitionFlag);
    }
    private void TapReport()
    {
        var transition_flag = CurrentTransition();

        NextScene("Report", transition_flag);
    }
    private void TapPrize()
    {
        // Opens the prize window as an overlay without changing scene or transition flag.
        var window = Instantiate(ResourceManager.Load("SIM/Arena/Prefabs/PrizeWindow")) as GameObject;
        SceneManager.AppendSceneRoot(window);
    }
    private void TapPurchase()
    {
        var transition_flag = CurrentTransition();

        NextScene("ArenaPointShop", transition_flag);
    }
	protected IEnumerator WaitFadeOut( string next_scene )
	{
		// The next scene's data prefetch starts before the fade, so it can load during the 0.2 s
		// fade-out. CoStart-style code then waits on it.
		CNetworkPrefetch.instance.Prefetch( next_scene );
		// 操作禁止
		if( UIManager.instance )
		{
			// Input is never unlocked here because the scene is replaced afterward.
			UIManager.instance.LockInput();
		}
		// フェードアウト待ち
		FadeManager.BlackOut( 0.2f );
		yield return new WaitForSeconds( 0.2f );
		// シーン遷移
		SceneTransitionScript.LoadLevel( next_scene );
	}
	protected void NextScene( string next_scene, AppGlobal.ArenaTransition transition )
	{
        // The flag is set before the coroutine starts, so it is in place before the next scene
        // loads.
        AppGlobal.SetArenaTransition( transition );
		StartCoroutine( WaitFadeOut( next_scene ) );
	}

    /// <summary>
    /// Rebuilds the buttons and texts for the item nearest the scroll centre. Init calls it after
    /// its initial scroll.
    /// </summary>
    void OnSelect()
    {
        if (m_ScrollList == null)
        {
            return;
        }

        // 選択を戻す
        if (m_CurrentSelect)
        {
            m_CurrentSelect.SetSelectState(false);
            m_CurrentSelect = null;
        }

        var select_index = m_ScrollList.GetNearestItem();
        if (select_index == null)
        {
            return;
        }

        // 現在の選択を取得
        m_CurrentSelect = select_index.gameObject.GetComponent<ArenaModeItemScript>();
        if (m_CurrentSelect)
        {
            m_CurrentSelect.SetSelectState(true);

            // タイトル設定
            m_ModeTitle.m_Text = m_CurrentSelect.Title;
            m_ModeTitle.SetText();

            // メッセージ設定
            m_ModeMessage.Clear();
            m_ModeMessage.ResetSliderPos();
            m_ModeMessage.AddString(m_CurrentSelect.Message);

            // モード情報取得
            var mode = s_ModeInfoID[m_CurrentSelect.Mode];
            ModeInfo mode_info = s_ModeInfo[mode];

            // 一覧ボタンタイトル設定
            m_DuelButton.Text = MLTable.GetString( mode_info.m_ListButtonTitleID );

            // 戦隊戦の場合戦隊クエストを所有していなければ強制的に押せなくする
            if (mode == SIM_Arena.MODE.DEBRIS_RAID)
            {
                // For debris raid, the duel button depends only on owning a debris quest, not on
                // the item's open state.
                m_DuelButton.controlIsEnabled = m_NetArenaTop.ResponseData.data.debris_info.has_debris;
            }
            else if (mode == SIM_Arena.MODE.RANK)
            {
                // Rank also requires AppGlobal.m_preparation_mode to be 0.
                m_DuelButton.controlIsEnabled = m_CurrentSelect.IsOpen && AppGlobal.m_preparation_mode == 0;
            }
            else
            {
                m_DuelButton.controlIsEnabled = m_CurrentSelect.IsOpen;
            }

            // 景品ボタン表示有無
            m_PrizeButton.gameObject.SetActive(mode_info.m_PrizeType == PRIZE_TYPE.PRIZE);
            m_PrizeButton.controlIsEnabled = m_CurrentSelect.IsOpen;

            // 景品購入ボタン表示有無
            m_PurchaseButton.gameObject.SetActive(mode_info.m_PrizeType == PRIZE_TYPE.PURCHASE);
            m_PurchaseButton.controlIsEnabled = m_CurrentSelect.IsOpen;

            // ランキングボタン表示有無
            m_RankingButton.gameObject.SetActive(mode_info.m_IsValidRanking);
            m_RankingButton.controlIsEnabled = true;

            // ユニットボタン表示有無
            m_UnitButton.gameObject.SetActive(mode_info.m_ConfirmType == CONFIRM_TYPE.UNIT);
            if (mode == SIM_Arena.MODE.EVENT)
            {
                m_UnitButton.controlIsEnabled = m_CurrentSelect.IsOpen;
            }
            else
            {
                m_UnitButton.controlIsEnabled = true;
            }

            // 戦隊戦ボタン表示有無
            m_LevelButton.gameObject.SetActive(mode_info.m_ConfirmType == CONFIRM_TYPE.BOSS_LEVEL);
            m_LevelButton.controlIsEnabled = true;
        }

        // スクロールボタンの表示
        // 最左
        if (select_index.Index <= 0)
        {
            m_ScrollLeftButton.gameObject.SetActive(false);
        }
        else
        {
            m_ScrollLeftButton.gameObject.SetActive(true);
        }

        // 最右
        if (select_index.Index >= m_ScrollList.Count - 1)
        {
            m_ScrollRightButton.gameObject.SetActive(false);
        }
        else
        {
            m_ScrollRightButton.gameObject.SetActive(true);
        }
    }

    // 左にスクロール
    void TapScrollLeft()
    {
        var current_select = m_ScrollList.GetNearestItem();
        if (current_select != null)
        {
            if (current_select.Index > 0)
            {
                // Moves one item over 0.5 s using the list's snap easing. The bounds check keeps
                // the list from wrapping or overshooting.
                m_ScrollList.ScrollToItem(current_select.Index - 1, 0.5f, m_ScrollList.snapEasing);
            }
        }
    }

    // 右にスクロール
    void TapScrollRight()
    {
        var current_select = m_ScrollList.GetNearestItem();
        if (current_select != null)
        {
            if (current_select.Index < m_ScrollList.Count - 1)
            {
                // Mirrors TapScrollLeft. The last index is Count - 1.
                m_ScrollList.ScrollToItem(current_select.Index + 1, 0.5f, m_ScrollList.snapEasing);
            }
        }
    }

    void TapUnit() 
    {
        var trans_mode = CurrentTransition();

        var window = Instantiate(ResourceManager.Load("SIM/Arena/Prefabs/ArenaUnitWindow")) as GameObject;
        SceneManager.AppendSceneRoot(window);
        var comp = window.GetComponent<ArenaUnitWindowScript>();
        // Mode is set right after instantiation, before the window's Start runs, which reads it to
        // pick the regulation.
        comp.Mode = CurrentTransition();
    }

	void TapLevelCheck()
	{
		// Opens the dialog that Init filled with the debris list.
		m_LevelDialog.Open();
	}
}
