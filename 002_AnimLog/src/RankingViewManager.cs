/*
 * Drives a ranking screen. Start reads the arena transition and picks a ranking mode, a nation
 * mode, a background and the footer buttons, then starts CoStart. CoStart takes its first response
 * from a running prefetch or from its own server request, and InitialSetup uses that response to
 * build event views, choose the active view script, set the title and configure the tabs. Server
 * requests share m_Mode and m_LatestError with the response and error delegates: the coroutine
 * sets m_Mode, polls it each frame, and the response delegate clears it. Tab, page and nation taps
 * run through CallCoroutine, whose m_bLock flag drops any tap made while another one is still
 * running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankingViewManager : MonoBehaviour
{
    /// <summary>
    /// SetNationMode turns these values into RankingNetAccessScript.Nation; NONE hides both nation
    /// buttons but still requests ALL.
    /// </summary>
    public enum NATION_MODE : byte
    {
        ALL = 0,        // 全陣営
        NATION,         // 自陣営
        NONE,           // 無し　全陣営と同じ
        NM_MAX
    }

    /// <summary>
    /// m_Mode holds one of these: EM_SERVER_REQUEST while a request is pending, EM_NORMAL once
    /// RankingRequestDlgt has run.
    /// </summary>
    protected enum EXEC_MODE : byte
    {
        EM_NORMAL,
        EM_SERVER_REQUEST,  // サーバーアクセス
        EM_ERROR,           // 簡易エラー簡易ダイアログを出さなければならない状態
        EM_MAX
    }

    /// <summary>
    /// Start sets this from the arena transition. It decides which RankingNetAccessScript.MODE
    /// CoStart requests and which tab setup InitialSetup calls.
    /// </summary>
    protected enum RANKING_MODE : byte
    {
        RM_NORMAL,
        RM_ARENA,
        RM_RAID,
        RM_RANK,	//ランキング
        RM_MAX
    }

    public UIManager m_uiManager;

    /// <summary>
    /// TapMenu sets this to the GenericWindow it finds; while it is non-null, TapMenu returns at
    /// once.
    /// </summary>
    protected GameObject m_OuterUI;

    /// <summary>
    /// View that the page, search and list-clearing calls go to. Each tab coroutine replaces it,
    /// and InitialSetup replaces it from the response type; in the event branch it can be null when
    /// no event matches.
    /// </summary>
    RankingViewBase m_CurrentRankingScript;

    // UI
    // タブのコントローラー
    public RankingTabControler m_TabControler;

    // 検索ウインドウ始め
    public GenericWindow m_SearchWindow;
    public SystemTextFieldScript m_TextFieldSearch;
    public SystemText_ActiveScript m_TextSearchText;
    // 検索ウインドウ終わり

    // GUI 絵関連
    public GameObject m_BGArena;
    public GameObject m_BGNormal;

    public GameObject m_BGNormalTitle;
    public GameObject m_BGNormalTitle2;

    public GameObject m_SearchObj;


    protected EXEC_MODE m_Mode;
    protected RANKING_MODE m_RankingMode;
    protected NATION_MODE m_NationMode;

    /// <summary>
    /// Reset to false when a request starts and set true by either delegate on failure; checked
    /// after the wait to decide whether to leave for the city screen.
    /// </summary>
    protected bool m_LatestError;

    /// <summary>
    /// Start overwrites this default; TapDuel reads it to choose the transition it passes on.
    /// </summary>
    private AppGlobal.ArenaTransition m_StartTransition = AppGlobal.ArenaTransition.Event;

    /// <summary>
    /// Written by RankingRequestDlgt on success or by WaitPrefetch; InitialSetup reads it once and
    /// then sets it to null.
    /// </summary>
    private RankingNetAccessScript.RankingResponse m_InitialRankingResp;

    // 戻るボタン
    public UIButton m_BtnBack;
    public UIButton m_BtnDuel;
    public UIButton m_BtnRaid;
    public UIButton m_BtnNation;
    public UIButton m_BtnAll;

    /// <summary>
    /// Groups one event's data with the view made for it in InitEvents. m_Panel and m_Tab are not
    /// assigned in this class, yet ClearEvents destroys their objects, so they must be filled
    /// before it runs.
    /// </summary>
    public class CEventManage
    {
        public SIM_RankingEvent m_SimData;
        public RankingViewEvent m_View;
        public UIPanel m_Panel;
        public UIPanelTab m_Tab;
    }

    /// <summary>
    /// One entry per event in the response, in response order; TapEvent0 to TapEvent4 index into
    /// it. Null when there are no events or after ClearEvents.
    /// </summary>
    private CEventManage[] m_EventObjects;

    /// <summary>
    /// Template cloned once per event in InitEvents.
    /// </summary>
    public GameObject m_EventView;


    // サーバーリクエスト関連
    public System.Collections.IEnumerator Access()
    {
        // Guard against a second request: a call made while one is pending returns at once and
        // does not wait for the first.
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield break;
        }
        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
        m_LatestError = false;

        IndicatorView.Start();
        // サーバーアクセスのスリープ解除
        ServerWebAccessMain.Wakeup();
        // リクエスト生成
        ServerWebRequest req = RankingNetAccessScript.callDelegate(true, new ServerWebRequest.ResponseDelegate(RankingRequestDlgt), new ServerWebRequest.ErrorDelegate(ErrorDelegate));
        // リクエスト積み込み
        ServerWebAccessMain.Request(req);

        // RankingRequestDlgt sets m_Mode back to EM_NORMAL when the response arrives; until then
        // this loop yields one frame per pass.
        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield return null;
        }
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }

        // Reached on both success and failure; the caller checks m_LatestError afterwards.
        IndicatorView.Stop();
    }

    /// <summary>
    /// Response callback for every request in this class. A response counts as good only if the
    /// request finished, had no transport error, and after parsing has res_code 0 and an error
    /// equal to string.Empty; a null error does not equal string.Empty, so it counts as failure
    /// too.
    /// </summary>
    protected CIResponse RankingRequestDlgt(ServerWebRequest req)
    {
        RankingNetAccessScript.RankingResponse res = new RankingNetAccessScript.RankingResponse();
        if ((req.isDone == true) && (req.error == null))
        {
            // パース
            RankingNetAccessScript.Parse(req.stReturn, res);
        }
        else
        {
            // Transport failure: the parse is skipped, so res_code keeps whatever the new response
            // object starts with.
            res.error = req.error;
            m_LatestError = true;
        }

        if ((res.res_code == 0) && (res.error == string.Empty))
        {
            // Only a good response is kept for InitialSetup; on failure the previous value stays
            // in place.
            m_InitialRankingResp = res;
        }
        else
        {
            m_LatestError = true;
        }

        // Runs on every path, which ends the waiting loop in Access, CoNation or CoAll.
        m_Mode = EXEC_MODE.EM_NORMAL;
        return res;
    }

    /// <summary>
    /// Only raises the flag and leaves m_Mode alone; in this class only RankingRequestDlgt ends the
    /// wait loops.
    /// </summary>
    void ErrorDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
        m_LatestError = true;
    }

    /// <summary>
    /// Used when a prefetch was started before this screen. It polls until the prefetch is no
    /// longer BUSY, takes its result as the first response and resets the prefetch state.
    /// m_LatestError is not set here, so a null result reaches InitialSetup, which then hides the
    /// tabs.
    /// </summary>
    System.Collections.IEnumerator WaitPrefetch()
    {
        while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
        {
            yield return null;
        }
        m_InitialRankingResp = CRankingPrefetch.s_Result;
        CommonPrefetch.Reset();
    }

    IEnumerator CoStart()
    {
        // The screen stays black until the fade-in after setup, or for good if an error sends the
        // user to the city screen.
        FadeManager.SetBlack();

        if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE)
        {
            yield return StartCoroutine(WaitPrefetch());
        }
        else
        {
            // Sets the static request mode before Access builds its request. RM_RANK requests
            // MODE.TOTAL, not MODE.RANK.
            if (m_RankingMode == RANKING_MODE.RM_ARENA)
            {
                RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
            }
            else if (m_RankingMode == RANKING_MODE.RM_RAID)
            {
                RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
            }
            else if (m_RankingMode == RANKING_MODE.RM_RANK)
            {
                RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.TOTAL;
            }
            else
            {
                RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.NORMAL;
            }
            yield return StartCoroutine(Access());
        }
        // A failed first request skips all setup and leaves through the city button.
        if (m_LatestError == true)
        {
            TapCity();
            yield break;
        }

        // Input is locked while views and tabs are built, then unlocked after the 0.2 second
        // fade-in that the wait below matches.
        if (m_uiManager != null)
        { m_uiManager.LockInput(); }
        yield return StartCoroutine(InitialSetup());
        FadeManager.BlackIn(0.2f);
        yield return new WaitForSeconds(0.2f);
        if (m_uiManager != null)
        { m_uiManager.UnlockInput(); }
    }

    /// <summary>
    /// Builds one CEventManage and one cloned view per event. Each shown path to this method calls
    /// SetNationMode first, and its ClearEvents throws away the previous set.
    /// </summary>
    private void InitEvents(SIM_RankingCommon simdata)
    {
        if (simdata._event == null || simdata._event.Length <= 0)
        {
            return;
        }

        m_EventObjects = new CEventManage[simdata._event.Length];
        for (int i = 0; i < simdata._event.Length; ++i)
        {
            CEventManage evman = new CEventManage();
            m_EventObjects[i] = evman;

            evman.m_SimData = simdata._event[i];

            GameObject view = Instantiate(m_EventView) as GameObject;
            // The clone is activated and put under this object so that GetComponentsInChildren,
            // which by default skips inactive objects, finds it in ClearScrollListAll and
            // ArrowSliderUnActiveAll.
            view.SetActive(true);
            view.transform.parent = transform;
            view.transform.localPosition = Vector3.zero;

            evman.m_View = view.GetComponent<RankingViewEvent>();
            // The view is given its event's type so it can tell which event ranking it shows.
            evman.m_View.m_RankingType = evman.m_SimData.type;
        }
    }

    /// <summary>
    /// Destroys the view, tab and panel objects of every event and drops the array; does nothing
    /// when there are no events.
    /// </summary>
    private void ClearEvents()
    {
        if (m_EventObjects == null)
        {
            return;
        }

        for (int i = 0; i < m_EventObjects.Length; ++i)
        {
            CEventManage man = m_EventObjects[i];

            man.m_SimData = null;
            Destroy(man.m_View.gameObject);

            Destroy(man.m_Tab.gameObject);
            Destroy(man.m_Panel.gameObject);
        }
        m_EventObjects = null;
    }

    /// <summary>
    /// Linear search by event type that returns the first match, or null if none matches.
    /// m_EventObjects must not be null.
    /// </summary>
    private CEventManage GetEvent(int type)
    {
        for (int i = 0; i < m_EventObjects.Length; ++i)
        {
            CEventManage man = m_EventObjects[i];

            if (man.m_SimData.type == type) return man;
        }
        return null;
    }

    /// <summary>
    /// i must be less than the number of events; TapEvent0 to TapEvent4 pass 0 to 4.
    /// </summary>
    private CEventManage GetEventFromIndex(int i)
    {
        return m_EventObjects[i];
    }

    private RankingViewBase GetEventView(int type)
    {
        CEventManage man = GetEvent(type);
        if (man != null)
        { return man.m_View; }
        return null;
    }

    private RankingViewBase GetEventViewFromIndex(int i)
    {
        CEventManage man = m_EventObjects[i];

        return man.m_View;
    }

    /// <summary>
    /// Applies the stored response to the screen and then consumes it.
    /// </summary>
    private IEnumerator InitialSetup()
    {
        // No response, for example a null prefetch result: both tab groups are hidden and the
        // current view is kept.
        if (m_InitialRankingResp == null)
        {
            m_TabControler.m_TabsArena.SetActive(false);
            m_TabControler.m_TabsReport.SetActive(false);
            yield break;
        }
        if (m_InitialRankingResp.m_data.ranking_common == null)
        {
            m_TabControler.m_TabsArena.SetActive(false);
            m_TabControler.m_TabsReport.SetActive(false);
            yield break;
        }

        m_TabControler.m_TabsArena.SetActive(true);
        m_TabControler.m_TabsReport.SetActive(true);

        // A my_nation of zero or less switches to NONE, which hides both nation buttons.
        if (m_InitialRankingResp.m_data.ranking_common.my_nation <= 0)
        {
            SetNationMode(RankingViewManager.NATION_MODE.NONE);
        }

        InitEvents(m_InitialRankingResp.m_data.ranking_common );

        bool bEventTab = false;

        // Every type without its own case is treated as an event type and looked up in
        // m_EventObjects. For example, a type with no event entry gives a null view, so SetUp
        // below is skipped.
        switch ((SIM_RankingCommon.RANKING_TYPE)m_InitialRankingResp.m_data.ranking_common.type)
        {
            default:
                bEventTab = true;
                m_CurrentRankingScript = GetEventView(m_InitialRankingResp.m_data.ranking_common.type);
                break;
            case SIM_RankingCommon.RANKING_TYPE.ALLIANCE:										//同盟ランキング
                m_CurrentRankingScript = GetComponentInChildren<RankingViewAlliance>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.PERSONAL_TOTAL:							//個人(総合)
                m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalAll>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.PERSONAL_ATTACK:							//個人(侵攻)
                m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalAttack>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.PERSONAL_DEFENCE:							//個人(防衛)
                m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalDefense>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.NATION:				//陣営ランキング
                m_CurrentRankingScript = GetComponentInChildren<RankingViewNation>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.ARENA:				//戦技場
                m_CurrentRankingScript = GetComponentInChildren<RankingViewArena>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.ARENA_LAST_WEEK:	//戦技場：先週の結果
                m_CurrentRankingScript = GetComponentInChildren<RankingViewArenaLastWeek>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.RAID:				//投擲イベント
                m_CurrentRankingScript = GetComponentInChildren<RankingViewRaid>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.RAID_LAST_WEEK:	//投擲イベント：先週の結果
                m_CurrentRankingScript = GetComponentInChildren<RankingViewRaidLastWeek>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.RANK:				//ランキングランキング
                m_CurrentRankingScript = GetComponentInChildren<RankingViewRank>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.RANK_TOTAL:		//ランキングランキング:総合
                m_CurrentRankingScript = GetComponentInChildren<RankingViewRankTotal>();
                break;
            case SIM_RankingCommon.RANKING_TYPE.RANK_LAST:		//ランキングランキング:最終結果
                m_CurrentRankingScript = GetComponentInChildren<RankingViewRankLast>();
                break;
        }

        // Fixed views show the normal title; event views show the event's name through
        // ChangeEventTitle.
        if (bEventTab == false)
        { ChangeNormalTitle(); }
        else
        { ChangeEventTitle(m_InitialRankingResp.m_data.ranking_common.type); }

        // The arena, raid and rank modes take priority. Only the normal mode looks at the nation
        // mode, and only those two setups get the event list, by ref.
        if (m_RankingMode == RANKING_MODE.RM_ARENA)
        {
            m_TabControler.SetupArena(m_InitialRankingResp.m_data);
        }
        else if (m_RankingMode == RANKING_MODE.RM_RAID)
        {
            m_TabControler.SetupRaid(m_InitialRankingResp.m_data);
        }
        else if (m_RankingMode == RANKING_MODE.RM_RANK)
        {
            m_TabControler.SetupRank(m_InitialRankingResp.m_data);
        }
        else if (m_NationMode == NATION_MODE.NATION)
        {

            m_TabControler.SetupNation(m_InitialRankingResp.m_data, ref m_EventObjects);
        }
        else
        {
            m_TabControler.Setup(m_InitialRankingResp.m_data, ref m_EventObjects);
        }

        // SetUp runs one frame after the tabs have been configured.
        yield return null;

        if (m_CurrentRankingScript != null)
            m_CurrentRankingScript.SetUp(m_InitialRankingResp);

        // Cleared so that a later InitialSetup without a new good response hides the tabs instead
        // of reusing old data.
        m_InitialRankingResp = null;

        yield break;
    }

    // Use this for initialization
    void Start()
    {
        // Picks the layout from how the screen was entered: Raid, Rank, None (the normal ranking
        // with the nation buttons), or any other value, which is treated as the arena.
        m_StartTransition = AppGlobal.GetArenaTransition();
        if (m_StartTransition == AppGlobal.ArenaTransition.Raid)
        {
            SetNationMode(RankingViewManager.NATION_MODE.NONE);
            QuitManager.EnableGoBackFromTop();
            m_RankingMode = RANKING_MODE.RM_RAID;

            m_BGArena.SetActive(true);
            m_BGNormal.SetActive(false);

            m_BtnBack.gameObject.SetActive(true);
            m_BtnDuel.gameObject.SetActive(true);
            m_BtnRaid.gameObject.SetActive(true);

            // Duel stays enabled only when arena ranking is open and the preparation mode is 0.
            m_BtnDuel.controlIsEnabled = AppGlobal.ArenaRankOpen && (AppGlobal.m_preparation_mode == 0);
            m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;
        }
        else if (m_StartTransition == AppGlobal.ArenaTransition.Rank)
        {
            SetNationMode(RankingViewManager.NATION_MODE.NONE);
            QuitManager.EnableGoBackFromTop();
            m_RankingMode = RANKING_MODE.RM_RANK;

            m_BGArena.SetActive(true);
            m_BGNormal.SetActive(false);

            m_BtnBack.gameObject.SetActive(true);
            m_BtnDuel.gameObject.SetActive(true);
            m_BtnRaid.gameObject.SetActive(true);

            m_BtnDuel.controlIsEnabled = AppGlobal.ArenaRankOpen && (AppGlobal.m_preparation_mode == 0);
            m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;

            // With raid closed, the back button moves to the duel button's place and duel moves to
            // raid's place before the raid button is hidden.
            if (AppGlobal.ArenaRaidOpen == false)
            {
                // 戻るボタンを中央に、デュエルボタンを右に
                m_BtnBack.transform.position = m_BtnDuel.transform.position;
                m_BtnDuel.transform.position = m_BtnRaid.transform.position;
                m_BtnRaid.gameObject.SetActive(false);
            }
        }
        else if (m_StartTransition == AppGlobal.ArenaTransition.None)
        {
            SetNationMode(RankingViewManager.NATION_MODE.ALL);
            m_RankingMode = RANKING_MODE.RM_NORMAL;

            m_BGArena.SetActive(false);
            m_BGNormal.SetActive(true);

            m_BtnBack.gameObject.SetActive(false);
            m_BtnDuel.gameObject.SetActive(false);
            m_BtnRaid.gameObject.SetActive(false);
        }
        else
        {
            SetNationMode(RankingViewManager.NATION_MODE.NONE);
            QuitManager.EnableGoBackFromTop();
            m_RankingMode = RANKING_MODE.RM_ARENA;

            m_BGArena.SetActive(true);
            m_BGNormal.SetActive(false);

            m_BtnBack.gameObject.SetActive(true);
            m_BtnDuel.gameObject.SetActive(true);
            m_BtnRaid.gameObject.SetActive(true);

            // This branch checks ArenaEventOpen for the duel button, where the Raid and Rank
            // branches check ArenaRankOpen.
            m_BtnDuel.controlIsEnabled = AppGlobal.ArenaEventOpen && (AppGlobal.m_preparation_mode == 0);
            m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;

            if (AppGlobal.ArenaRaidOpen == false)
            {
                // 戻るボタンを中央に、デュエルボタンを右に
                m_BtnBack.transform.position = m_BtnDuel.transform.position;
                m_BtnDuel.transform.position = m_BtnRaid.transform.position;
                m_BtnRaid.gameObject.SetActive(false);
            }
        }

        // m_CurrentRankingScript is normally still null here, so this clears nothing until a view
        // is assigned.
        InitList();

        // The search window starts closed and the shown search word starts empty.
        m_SearchWindow.Close();
        ResetSearchText();

        // BGM再生
        BGMManager.Play(BGMManager.RequestID.BGM_010);
        // Start does not use CallCoroutine, so m_bLock does not block taps during the first load.
        StartCoroutine(CoStart());
    }

    /// ---------------------------------------------------------->

    // 前のページボタンが押されたときに呼ばれる
    void TapBefore()
    {
        // Page buttons forward to the current view; through CallCoroutine they are dropped while
        // another tap coroutine runs.
        StartCoroutine(CallCoroutine(m_CurrentRankingScript.BeforePage()));
    }

    // あとのページボタンが押されたときに呼ばれる
    void TapNext()
    {
        StartCoroutine(CallCoroutine(m_CurrentRankingScript.NextPage()));
    }

    // 初めのページボタンが押されたときに呼ばれる
    void TapFirst()
    {
        StartCoroutine(CallCoroutine(m_CurrentRankingScript.FirstPage()));
    }

    // おわりのページボタンが押されたときに呼ばれる
    void TapLast()
    {
        StartCoroutine(CallCoroutine(m_CurrentRankingScript.LastPage()));
    }

    /// <summary>
    /// Shows the fixed title and hides the event title.
    /// </summary>
    void ChangeNormalTitle()
    {
        m_BGNormalTitle.SetActive(true);
        m_BGNormalTitle2.SetActive(false);
    }

    /// <summary>
    /// Shows the event title object and sets its text to the event's name. If no event has this
    /// type, the text is set to an empty string.
    /// </summary>
    void ChangeEventTitle(int type)
    {
        m_BGNormalTitle2.SetActive(true);
        string title = string.Empty;
        CEventManage man = GetEvent(type);
        if (man != null)
        {
            title = man.m_SimData.event_name;
        }
        SimpleSpriteSystemFont font = m_BGNormalTitle2.GetComponentInChildren<SimpleSpriteSystemFont>();
        font.m_Text = title;
        font.SetText();

        m_BGNormalTitle.SetActive(false);
    }

    // 同盟
    IEnumerator CoTapAlliance()
    {
        // Fixed views follow one pattern: normal title, clear the old view's list, switch views,
        // clear every view's list, then load with SetRankingView.
        ChangeNormalTitle();
        InitList();
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewAlliance>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
    }

    void TapAlliance()
    {
        StartCoroutine(CallCoroutine(CoTapAlliance()));
    }

    // 個人(総合)
    IEnumerator CoTapPersonalAll()
    {
        ChangeNormalTitle();
        InitList();
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewPersonalAll>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
    }

    void TapPersonalAll()
    {
        StartCoroutine(CallCoroutine(CoTapPersonalAll()));
    }

    // 個人(侵攻)
    IEnumerator CoTapPersonalAttack()
    {
        ChangeNormalTitle();
        InitList();
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewPersonalAttack>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
    }

    void TapPersonalAttack()
    {
        StartCoroutine(CallCoroutine(CoTapPersonalAttack()));
    }

    // 個人(防衛)
    IEnumerator CoTapPersonalDefense()
    {
        ChangeNormalTitle();
        InitList();
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewPersonalDefense>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
    }

    void TapPersonalDefense()
    {
        StartCoroutine(CallCoroutine(CoTapPersonalDefense()));
    }

    // 陣営
    IEnumerator CoTapNationTab()
    {
        // Unlike the other fixed tabs, this one leaves the title unchanged.
        InitList();
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewNation>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
    }

    void TapNationTab()
    {
        StartCoroutine(CallCoroutine(CoTapNationTab()));
    }

    // 戦技場
    IEnumerator CoTapArena()
    {
        InitList();
        // The arena, raid and rank tabs set the static request mode before SetRankingView runs,
        // and each passes its own number to it (1, 2, 3 or 4) in place of -1.
        RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewArena>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(1));
    }

    void TapArena()
    {
        StartCoroutine(CallCoroutine(CoTapArena()));
    }

    // 戦技場：先週の結果
    IEnumerator CoTapArenaLastWeek()
    {
        InitList();
        RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewArenaLastWeek>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(1));
    }

    void TapArenaLastWeek()
    {
        StartCoroutine(CallCoroutine(CoTapArenaLastWeek()));
    }

    // 投擲イベント
    IEnumerator CoTapRaidTab()
    {
        InitList();
        RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewRaid>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(2));
    }

    void TapRaidTab()
    {
        StartCoroutine(CallCoroutine(CoTapRaidTab()));
    }

    // 投擲イベント：先週の結果
    IEnumerator CoTapRaidTabLastWeek()
    {
        InitList();
        RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewRaidLastWeek>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(2));
    }

    void TapRaidTabLastWeek()
    {
        StartCoroutine(CallCoroutine(CoTapRaidTabLastWeek()));
    }

    //ランキングランキング
    IEnumerator CoTapRankTab()
    {
        InitList();
        RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RANK;
        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewRank>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(3));
    }

    void TapRankTab()
    {
        StartCoroutine(CallCoroutine(CoTapRankTab()));
    }

    //ランキングランキング：総合
    IEnumerator CoTapRankTotalTab()
    {
        InitList();
        RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.TOTAL;
        // The two total tabs differ in both the mode and viewtype: viewcurrent here, viewlast in
        // CoTapRankLastTab.
        RankingNetAccessScript.viewtype = (int)RankingNetAccessScript.VIEW_TYPE.viewcurrent;

        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewRankTotal>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(4));
    }

    void TapRankTotalTab()
    {
        StartCoroutine(CallCoroutine(CoTapRankTotalTab()));
    }

    //ランキングランキング：最終結果
    IEnumerator CoTapRankLastTab()
    {
        InitList();
        RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.TOTAL_LAST;
        RankingNetAccessScript.viewtype = (int)RankingNetAccessScript.VIEW_TYPE.viewlast;

        m_CurrentRankingScript = this.GetComponentInChildren<RankingViewRankLast>();
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(4));
    }

    void TapRankLastTab()
    {
        StartCoroutine(CallCoroutine(CoTapRankLastTab()));
    }

    /// ------------------------------------------------------------------------------
    /// headerやfooter関連

    // メニューボタンが押されたときに呼ばれる
    void TapMenu()
    {
        // Once an outer window has been stored, later menu taps do nothing.
        if (m_OuterUI != null)
        {
            return;
        }
        UICommon footer = this.GetComponent<UICommon>();
        if (footer)
        {
            // Asks the UICommon on this same object to handle its other button, then looks for a
            // GenericWindow in the scene.
            footer.SendMessage("PushOtherButton");
        }
        GenericWindow outerWindow = FindObjectOfType(typeof(GenericWindow)) as GenericWindow;
        m_OuterUI = outerWindow ? outerWindow.gameObject : null;
        if (m_OuterUI == null)
        {
            return;
        }
    }

    // 「城」ボタンが押されたときに呼ばれる
    void TapCity()
    {
        // Also used to leave after a failed request. Input is locked only when a UICommon is
        // present; without one nothing happens.
        UICommon footer = this.GetComponent<UICommon>();
        if (footer)
        {
            if (m_uiManager != null)
            { m_uiManager.LockInput(); }
            footer.SendMessage("PushCityButton");
        }
    }

    // 「ユニット」ボタンが押されたときに呼ばれる
    void TapUnit()
    {
        UICommon footer = this.GetComponent<UICommon>();
        if (footer)
        {
            if (m_uiManager != null)
            { m_uiManager.LockInput(); }
            footer.SendMessage("PushUnitButton");
        }
    }

    // 「マップ」ボタンが押されたときに呼ばれる
    void TapMap()
    {
        UICommon footer = this.GetComponent<UICommon>();
        if (footer)
        {
            if (m_uiManager != null)
            { m_uiManager.LockInput(); }
            footer.SendMessage("PushMapButton");
        }
    }

    /// -------------------------------------------------------------------------------

    protected IEnumerator WaitFadeOut(string next_scene)
    {
        // The next scene's data starts prefetching before the 0.2 second fade-out, and the scene
        // loads only after the fade.
        CNetworkPrefetch.instance.Prefetch(next_scene);

        if (UIManager.instance)
        {
            UIManager.instance.LockInput();
        }

        FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);

        SceneTransitionScript.LoadLevel(next_scene);
    }

    void TapReturn()
    {
        // Going back to the arena top always records the Rank transition.
        AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Rank);
        StartCoroutine(WaitFadeOut("ArenaTop"));
    }

    // 戦場へ
    void TapDuel()
    {
        // An Event entry passes Event on to the duel list; every other entry, Raid included,
        // passes Rank.
        if (m_StartTransition == AppGlobal.ArenaTransition.Event)
        {
            AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Event);
        }
        else
        {
            AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Rank);
        }

        StartCoroutine(WaitFadeOut("DuelList"));
    }

    void TapRaid()
    {
        // Records Raid so that this screen opens in raid mode when entered again.
        AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Raid);
        StartCoroutine(WaitFadeOut("RaidList"));
    }

    /// ------------------------------------------------------------------------------
    /// 検索ウインドウ関連

    // 検索ウインドウの「検索」ボタンが押されたときに呼ばれる
    void PushSearchOkButton()
    {
        //検索処理
        SetSearchText(m_TextFieldSearch.Text);
        // リストを作る（サーバーから通知が帰ってきたらSetupListを呼ぶ）
        StartCoroutine(m_CurrentRankingScript.Search(m_TextFieldSearch.Text));

        // ウインドウを閉じる
        CloseSearchWindow();
        return;
    }

    // 入力欄でエンターを押したときに呼ばれる
    void SearchEnter()
    {
        //検索処理
        // リストを作る（サーバーから通知が帰ってきたらSetupListを呼ぶ）
        StartCoroutine(m_CurrentRankingScript.Search(m_TextFieldSearch.Text));

        return;
    }

    // 検索ウインドウの「戻る」ボタンが押されたときに呼ばれる
    void PushBackButton()
    {
        // ウインドウを閉じる
        CloseSearchWindow();
        return;
    }

    // 検索ウインドウの閉じるボタンが押されたとき
    void PushSearchCloseButton()
    {
        // ウインドウを閉じる
        CloseSearchWindow();
        return;
    }

    // 検索ウインドウの一番下のキャンセルボタンが押されたとき
    void PushSearchCancelButton()
    {
        // ウインドウを閉じる
        CloseSearchWindow();
        return;
    }

    /// <summary>
    /// Every close path comes here. It removes the back-button handler that TapSearchButton added,
    /// so the back key stops closing an already closed window.
    /// </summary>
    void CloseSearchWindow()
    {
        m_SearchWindow.Close();
        QuitManager.UnregisterBackDelegate(new System.Action(PushBackButton));
    }

    // 右上のボタンが押されたときに呼ばれる
    void TapSearchButton()
    {
        // 検索ワードを欄に表示させる
        m_TextFieldSearch.Text = m_TextSearchText.Text;

        // ウインドウを出して
        m_SearchWindow.Open();
        // While the window is open, the device back key closes it.
        QuitManager.RegisterBackDelegate(new System.Action(PushBackButton));
        return;
    }

    void SetSearchText(string search_word)
    {
        m_TextSearchText.Text = search_word;
    }

    void ResetSearchText()
    {
        SetSearchText(string.Empty);
    }

    /// ------------------------------------------------------------
    /// スタック関連

    // スクロールリストの矢印の位置を最初に戻すアクション
    // 各基底クラスのScrollScript_Iから呼んで使う
    void ArrowSliderUnActiveAll()
    {
        // Hides the arrow slider on the four fixed personal and alliance views and on every event
        // view under this object.
        RankingViewAlliance uAlliance = GetComponentInChildren<RankingViewAlliance>();
        uAlliance.m_ArrowSlider.SetActive(false);

        RankingViewPersonalAll uPersonalAll = GetComponentInChildren<RankingViewPersonalAll>();
        uPersonalAll.m_ArrowSlider.SetActive(false);

        RankingViewPersonalAttack uPersonalAttack = GetComponentInChildren<RankingViewPersonalAttack>();
        uPersonalAttack.m_ArrowSlider.SetActive(false);

        RankingViewPersonalDefense uPersonalDefense = GetComponentInChildren<RankingViewPersonalDefense>();
        uPersonalDefense.m_ArrowSlider.SetActive(false);

        RankingViewEvent[] views = GetComponentsInChildren<RankingViewEvent>();
        for (int i = 0; i < views.Length; ++i)
        {
            views[i].m_ArrowSlider.SetActive(false);
        }
    }

    // スタックを空にする
    void ClearScrollListAll()
    {
        // Clears every view under this object, event views included; InitList clears only the
        // current one.
        RankingViewBase[] views = GetComponentsInChildren<RankingViewBase>();
        foreach (RankingViewBase behaviour in views)
        {
            if (behaviour == null)
            {
                continue;
            }

            behaviour.ClearScrollList();
        }
    }

    // スタックを空にする
    void InitList()
    {
        if (m_CurrentRankingScript != null)
        {
            m_CurrentRankingScript.ClearScrollList();
        }
    }

    //==============================

    private IEnumerator CoTapEvent(int i)
    {
        // i follows response order; the title is taken from the event's type before the view is
        // switched.
        ChangeEventTitle(GetEventFromIndex(i).m_SimData.type);
        InitList();
        m_CurrentRankingScript = GetEventViewFromIndex(i);
        ClearScrollListAll();
        yield return StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
    }

    private void TapEvent(int i)
    {
        StartCoroutine(CallCoroutine(CoTapEvent(i)));
    }

    /// <summary>
    /// There are only five fixed handlers, so only the first five events can be opened from here.
    /// </summary>
    void TapEvent0() { TapEvent(0); }
    void TapEvent1() { TapEvent(1); }
    void TapEvent2() { TapEvent(2); }
    void TapEvent3() { TapEvent(3); }
    void TapEvent4() { TapEvent(4); }

    //==============================

    private void SetNationMode(NATION_MODE mode)
    {
        // Any change of nation mode first destroys all event views; InitialSetup creates them
        // again from the next response.
        ClearEvents();

        // When NvN mode is off, the requested mode is ignored: both buttons are hidden and ALL is
        // used.
        if (AppGlobal.IsEnableNvNMode() == false)
        {
            m_BtnNation.gameObject.SetActive(false);
            m_BtnAll.gameObject.SetActive(false);
            RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.ALL;
            m_NationMode = NATION_MODE.ALL;
            m_SearchObj.SetActive(true);
        }
        else
        {
            switch (mode)
            {
                default:
                // default also covers NM_MAX. In ALL mode the Nation button is shown so the user
                // can switch to the nation view.
                case NATION_MODE.ALL:
                    m_BtnNation.gameObject.SetActive(true);
                    m_BtnAll.gameObject.SetActive(false);
                    RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.ALL;
                    m_NationMode = NATION_MODE.ALL;
                    m_SearchObj.SetActive(true);
                    break;
                case NATION_MODE.NATION:
                    m_BtnAll.gameObject.SetActive(true);
                    m_BtnNation.gameObject.SetActive(false);
                    RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.NATION;
                    m_NationMode = NATION_MODE.NATION;
                    // The nation view shows the All button to switch back and hides the search.
                    m_SearchObj.SetActive(false);
                    break;
                case NATION_MODE.NONE:
                    m_BtnNation.gameObject.SetActive(false);
                    m_BtnAll.gameObject.SetActive(false);
                    RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.ALL;
                    m_NationMode = NATION_MODE.NONE;
                    m_SearchObj.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Same request cycle as Access, but passes type and extra arguments to callDelegate, then
    /// applies the response through InitialSetup. An error sends the user to the city screen.
    /// </summary>
    private IEnumerator CoNation(int type)
    {
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield break;
        }
        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
        m_LatestError = false;

        IndicatorView.Start();
        // サーバーアクセスのスリープ解除
        ServerWebAccessMain.Wakeup();
        // リクエスト生成
        ServerWebRequest req = RankingNetAccessScript.callDelegate(true, new ServerWebRequest.ResponseDelegate(RankingRequestDlgt), new ServerWebRequest.ErrorDelegate(ErrorDelegate),
                                                                   type, 0, string.Empty, -1);
        // リクエスト積み込み
        ServerWebAccessMain.Request(req);

        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield return null;
        }
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }

        IndicatorView.Stop();

        // InitialSetup runs only after a good response, so the tabs are rebuilt from the new data.
        if (m_LatestError == true)
        {
            TapCity();
            yield break;
        }

        yield return StartCoroutine(InitialSetup());
    }

    /// <summary>
    /// Sends the same request as Access with the nation already set back to ALL, then rebuilds
    /// through InitialSetup.
    /// </summary>
    private IEnumerator CoAll()
    {
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield break;
        }
        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
        m_LatestError = false;

        IndicatorView.Start();
        // サーバーアクセスのスリープ解除
        ServerWebAccessMain.Wakeup();
        // リクエスト生成
        ServerWebRequest req = RankingNetAccessScript.callDelegate(true, new ServerWebRequest.ResponseDelegate(RankingRequestDlgt), new ServerWebRequest.ErrorDelegate(ErrorDelegate));
        // リクエスト積み込み
        ServerWebAccessMain.Request(req);

        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield return null;
        }
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }

        IndicatorView.Stop();

        if (m_LatestError == true)
        {
            TapCity();
            yield break;
        }

        yield return StartCoroutine(InitialSetup());
    }

    private IEnumerator CoTapNation()
    {
        // The nation mode is set before the request because SetNationMode writes the static
        // RankingNetAccessScript.Nation the request uses.
        SetNationMode(NATION_MODE.NATION);
        InitList();
        ClearScrollListAll();
        yield return StartCoroutine(CoNation(10));
    }

    void TapNation()
    {
        StartCoroutine(CallCoroutine(CoTapNation()));
    }

    private IEnumerator CoTapAll()
    {
        SetNationMode(NATION_MODE.ALL);
        InitList();
        ClearScrollListAll();
        yield return StartCoroutine(CoAll());
    }

    void TapAll()
    {
        StartCoroutine(CallCoroutine(CoTapAll()));
    }

    /// <summary>
    /// True while a tap coroutine started through CallCoroutine is running.
    /// </summary>
    private bool m_bLock;

    /// <summary>
    /// Runs the given coroutine only if no other tapped coroutine is running; a tap made in between
    /// is dropped, not queued, and the lock is released only after the inner coroutine finishes.
    /// </summary>
    IEnumerator CallCoroutine(IEnumerator coroutine)
    {
        if (m_bLock)
        { yield break; }

        m_bLock = true;

        yield return StartCoroutine(coroutine);

        m_bLock = false;
    }
}
