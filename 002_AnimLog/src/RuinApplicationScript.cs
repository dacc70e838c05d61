/*
 * Shows the server's ruin list one page at a time and lets the player switch tab or page, jump to
 * a ruin's field and claim a prize. Awake loads the two row prefabs and builds a hidden
 * full-screen input blocker. Start then runs CoStart, which takes a prefetched list or requests
 * one, and InitList builds the rows. Each Access coroutine sets m_Mode to EM_SERVER_REQUEST, sends
 * a request built by RuinNetAccessScript.callDelegate and polls until a response delegate sets
 * m_Mode back to EM_NORMAL. Tab and page taps change m_Type or m_Page and call RequestRuinsList,
 * which refetches, clears the list and rebuilds it.
 */
#define OVERWRITE_UNITY_DEBUG

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RuinApplicationScript : MonoBehaviour 
{
	/// <summary>
	/// Request states; EM_ERROR also keeps an Access coroutine waiting, just as EM_SERVER_REQUEST
	/// does.
	/// </summary>
	protected enum EXEC_MODE : byte 
	{
		EM_NORMAL = 0,          
		EM_SERVER_REQUEST,		//Server request.
		EM_ERROR,
	}
    
    /// <summary>
    /// Every Access overload reads this to refuse a second request while one is pending, and to
    /// notice when the reply has arrived.
    /// </summary>
    protected EXEC_MODE m_Mode;

    public GameObject                           m_ArrowSlider;
    private UnityEngine.Object                  m_UnderCaptureRuinResource;
    private UnityEngine.Object                  m_CaptureRuinResource;
    public UIScrollList                         m_ScrollList;
    /// <summary>
    /// Ruin count above which the arrow slider is shown: with 4 rows the arrows appear, with 3 they
    /// stay hidden.
    /// </summary>
    private readonly int                        NoScrollLimit = 3;
    /// <summary>
    /// Reply handler for list requests; Access(type, page) assigns it and Access(ruins_id) reuses
    /// it.
    /// </summary>
    private ServerWebRequest.ResponseDelegate   m_dlgt;
    /// <summary>
    /// Latest list reply, taken from either the prefetch or RuinsListRequestDlgt; InitList reads
    /// it.
    /// </summary>
    private RuinNetAccessScript.RuinsListResponse
                                                m_ruinsRespData;
    private GameObject                          m_ExaminationResultWindow;
    private bool                                m_LookExaminationResultWindowFlag = false;

    public SpriteText                           m_NoRuinsText;

    public SystemText_ActiveManagerScript m_SystemTextActiveManager;

    /// <summary>
    /// Current tab: 0 all, 1 own, 2 alliance, as sent to RuinsList.do. InitList overwrites this
    /// field and the page fields with the values the server returns.
    /// </summary>
    private int m_Type;
    private int m_Page;
    private int m_PageMax;
    public SpriteText m_PageNumber;
    public UIRadioBtn m_TabAll;
    public UIRadioBtn m_TabUser;
    public UIRadioBtn m_TabAlliance;

    protected UIButton m_BlockInput;

    /// <summary>
    /// Builds a transparent 4096 × 4096 GUI-layer button at z = -990 × 0.01 = -9.9 under this
    /// object and leaves it inactive. Access enables it during a request to take taps meant for the
    /// screen beneath.
    /// </summary>
    private void CreateBlockInput()
    {
        GameObject block_input = new GameObject("Block Input");
        block_input.layer = LayerMask.NameToLayer("GUI");
        block_input.transform.position = new Vector3(0.0f, 0.0f, -990.0f * 0.01f);
        block_input.transform.parent = this.transform;
        m_BlockInput = block_input.AddComponent<UIButton>();
        m_BlockInput.width = 4096.0f;
        m_BlockInput.height = 4096.0f;
        m_BlockInput.autoResize = true;
        m_BlockInput.SetColor(Color.clear);
        MeshRenderer meshRenderer = block_input.GetComponent<MeshRenderer>();
        meshRenderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
        block_input.SetActive(false);
    }

    //準備.
    void Awake () 
    {
        // Awake runs before Start, so the row prefabs and m_BlockInput exist before CoStart can
        // call Access or InitList.
        m_UnderCaptureRuinResource = ResourceManager.Load("SIM/Ruin/RuinUnderCaptureListItemPrefab");
        m_CaptureRuinResource = ResourceManager.Load("SIM/Ruin/RuinCaptureListItemPrefab");

        CreateBlockInput();
    }
    
    /// <summary>
    /// Polls once per frame until the shared prefetch leaves BUSY. It then takes the prefetched
    /// list and resets the shared prefetch state.
    /// </summary>
    private IEnumerator WaitPrefetch()
    {
        while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) 
        { 
            yield return null; 
        }
        m_ruinsRespData = CRuinListPrefetch.s_Result;
        CommonPrefetch.Reset();
    }

    /// <summary>
    /// Input stays locked and the screen black while the first page loads. The rows are then built,
    /// the screen fades in over 0.2 s, and input unlocks after the same 0.2 s.
    /// </summary>
    private IEnumerator CoStart()
    {
        if(UIManager.Exists()) UIManager.instance.LockInput(); //画面操作をロックする

        FadeManager.SetBlack();   //背景暗転

        // Defaults before the first fetch: all ruins, page 1.
        m_Type = 0;
        m_Page = 1;


        // Any prefetch state other than NONE means a list was already requested elsewhere, so that
        // result is awaited instead of sending a second request.
        if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE)
        {
            yield return StartCoroutine(WaitPrefetch());
        }
        else
        {
            yield return StartCoroutine(Access(m_Type, m_Page));
        }
        InitList();
        FadeManager.BlackIn(0.2f);
        yield return new WaitForSeconds(0.2f);

        if(UIManager.Exists()) UIManager.instance.UnlockInput();
    }

	//はじめの一回だけ.
	void Start () 
    {
        // Kept hidden until InitList knows whether the list is empty.
        m_NoRuinsText.gameObject.SetActive(false);

        StartCoroutine(CoStart());
	}

    
    /// <summary>
    /// Builds an OK-only 552 × 330 window, with no close button, moved 2 units along negative z
    /// from this object. The text sits in a 512 × 256 area.
    /// </summary>
    private GameObject createExaminationResultWindow(string text)
    {
        UnityEngine.Object prefab = ResourceManager.Load("Window/GenericWindow");

        GameObject window = UnityEngine.Object.Instantiate(prefab) as GameObject;
        window.transform.parent = this.transform;
        window.transform.position = this.transform.position;
        window.transform.Translate(0.0f, 0.0f, -2.0f);
        GenericWindow generic_window = window.GetComponent<GenericWindow>();
        generic_window.m_WindowSize = new Vector2(552, 330);
        generic_window.m_IsBgPlate = true;
        generic_window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
        generic_window.m_IsCloseButton = false;
        generic_window.m_Text = text;
        UIButton ok_button = window.transform.FindChild("OkButton").GetComponent<UIButton>();
        // The OK button stores its handler as a method name string, so TapExaminationResultOk must
        // keep that exact name.
        ok_button.scriptWithMethodToInvoke = this;
        ok_button.methodToInvoke = "TapExaminationResultOk";
        SimpleSpriteSystemFont sprite_text = window.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
        sprite_text.m_TextAreaSize = new Vector2(512, 256);

        return window;
    }

    /// <summary>
    /// A call made while another request is pending returns at once without fetching. Otherwise the
    /// coroutine shows the indicator and blocker, sends the request, and waits until m_Mode leaves
    /// EM_SERVER_REQUEST and then EM_ERROR.
    /// </summary>
    public IEnumerator Access(int type, int page)
    {
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield break;
        }

        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

        //Start to wait for request.
        IndicatorView.Start();
        m_BlockInput.gameObject.SetActive(true);

        ServerWebAccessMain.Wakeup();
        // Stored here so the id-only overload below sends its request with the same handler.
        m_dlgt = RuinsListRequestDlgt;
        ServerWebRequest req = RuinNetAccessScript.callDelegate(true, m_dlgt, type, page);
        ServerWebAccessMain.Request(req);

        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield return null;
        }
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }
        m_BlockInput.gameObject.SetActive(false);
        IndicatorView.Stop();
    }

    /// <summary>
    /// Same flow as the list overload, but posts a ruins_id to RuinsGetPrize.do with whatever
    /// handler m_dlgt last held.
    /// </summary>
    public IEnumerator Access(long ruins_id)
    {
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield break;
        }

        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

        //Start to wait for request.
        IndicatorView.Start();
        m_BlockInput.gameObject.SetActive(true);

        ServerWebAccessMain.Wakeup();
        ServerWebRequest req = RuinNetAccessScript.callDelegate(true, m_dlgt, ruins_id);
        ServerWebAccessMain.Request(req);

        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield return null;
        }
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }
        m_BlockInput.gameObject.SetActive(false);
        IndicatorView.Stop();
    }

    /// <summary>
    /// Prize-claim path: the caller supplies the reply handler, which must set m_Mode back to
    /// EM_NORMAL, or this coroutine keeps the blocker up.
    /// </summary>
    public IEnumerator Access(ServerWebRequest.ResponseDelegate dlgt, long ruins_id)
    {
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield break;
        }

        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

		//Start to wait for request.
		IndicatorView.Start();
        m_BlockInput.gameObject.SetActive(true);

		ServerWebAccessMain.Wakeup();
        ServerWebRequest req = RuinNetAccessScript.callDelegate(true, dlgt, ruins_id);
		ServerWebAccessMain.Request(req);

        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield return null;
        }
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }
        m_BlockInput.gameObject.SetActive(false);
        IndicatorView.Stop();
    }

    ///Process for server request end.
    private CIResponse RuinsListRequestDlgt(ServerWebRequest req )
    {
        // Each reply gets a new response object. On a failed transfer, req.error is stored instead
        // of parsed data, replacing the previous list reply.
        m_ruinsRespData = new RuinNetAccessScript.RuinsListResponse();

        if (req.isDone && req.error == null) 
		{
            RuinNetAccessScript.RuinsListParse(req.stReturn, m_ruinsRespData);
		}
		else 
		{
            m_ruinsRespData.error = req.error;
		}

        //For when request ends.
		IndicatorView.Stop();
        // Setting EM_NORMAL is what releases the wait loop in Access.
        m_Mode = EXEC_MODE.EM_NORMAL;
        return m_ruinsRespData;
    }

    /// <summary>
    /// Does nothing on a missing reply, a non-complete res_code or any error text. Otherwise it
    /// copies tab and page state from the reply, writes the page label as page/max (e.g. 2/5) and
    /// each tab label with its count, then adds one row per ruin. It never clears the list itself,
    /// so rebuilding callers clear it first.
    /// </summary>
    private void InitList()
    {
        // ネットワークエラーの場合は、なにもしない。
        if (m_ruinsRespData == null || m_ruinsRespData.res_code != ServerConst.COMPLETE_CODE || !string.IsNullOrEmpty(m_ruinsRespData.error))
        {
            return;
        }

        m_Type = m_ruinsRespData.m_data.type;
        m_Page = m_ruinsRespData.m_data.page;
        m_PageMax = m_ruinsRespData.m_data.page_max;

        // ページの更新
        m_PageNumber.Text = string.Format("{0}/{1}", m_Page, m_PageMax);

        // Tabs are optional; any that is unassigned is skipped.
        if (m_TabAll)
        {
            m_TabAll.Text = string.Format("{0} ({1})", MLTable.GetString(1247), m_ruinsRespData.m_data.num_all);
        }
        if (m_TabUser)
        {
            m_TabUser.Text = string.Format("{0} ({1})", MLTable.GetString(1248), m_ruinsRespData.m_data.num_user);
        }
        if (m_TabAlliance)
        {
            m_TabAlliance.Text = string.Format("{0} ({1})", MLTable.GetString(1249), m_ruinsRespData.m_data.num_alliance);
        }

        int ruins_num = 0;
        SIM_RuinsList data = m_ruinsRespData.m_data;
        // With no ruin array the method stops here, before the arrow and empty-text updates.
        if (data.ruins == null) return;
        ruins_num = data.ruins.Length;
        for (int i = 0; i < ruins_num; i++)
        {
            GameObject panel;
            // Status 4 gets the capture row, which also receives the prize callback; every other
            // status gets the under-capture row.
            if ((data.ruins[i]).status == 4)
            {
                panel = CreateCaptureItem(data.ruins[i]);
            }
            else
            {
                panel = CreateUnderCaptureItem(data.ruins[i]);
            }
            // A row that failed to instantiate ends the build, leaving later ruins unadded and the
            // arrow and empty-text state unchanged.
            if (panel == null) return;
            m_ScrollList.AddItem(panel);
        }

        if (ruins_num > NoScrollLimit)
        {
            m_ArrowSlider.SetActive(true);
        }
        else
        {
            m_ArrowSlider.SetActive(false);
        }

        // Counts the rows in the scroll list, not the ruins in the reply.
        m_NoRuinsText.gameObject.SetActive(m_ScrollList.Count == 0);
    }

    /// <summary>
    /// Passes the row the shared system-text manager, the ruin, the field-jump handler and the
    /// refresh callback. Returns null if the instance or its script is missing.
    /// </summary>
    private GameObject CreateUnderCaptureItem(SIM_RuinsList.Ruin ruin)
    {
        GameObject obj = UnityEngine.Object.Instantiate(m_UnderCaptureRuinResource) as GameObject;
        if (obj == null) return null;
        RuinUnderCaptureListItemScript script = obj.GetComponentInChildren<RuinUnderCaptureListItemScript>();
        if (script == null) return null;
        script.m_SystemTextCoord.m_Manager = m_SystemTextActiveManager;
        script.Set(ruin, TapCoord);
		script.SetRequestRuinsListCallback(Destruction);
        return obj;
    }

    private GameObject CreateCaptureItem(SIM_RuinsList.Ruin ruin)
    {
        GameObject obj = UnityEngine.Object.Instantiate(m_CaptureRuinResource) as GameObject;
        if (obj == null) return null;
        // The three-argument Set is virtual and empty in the base class, so the row is filled only
        // if the script found overrides it.
        RuinListItemScript script = obj.GetComponentInChildren<RuinListItemScript>();
        if (script == null) return null;
        script.Set(ruin, TapExamination, TapCoord);
		script.SetRequestRuinsListCallback(Destruction);
        return obj;
    }

    //セレクトを押して帰る.
    void TapCoord(SIM_RuinsList.Ruin ruin)
    {
        // Stores the ruin's field id in AppGlobal, then presses the map button on the first
        // UICommon found in the scene.
        AppGlobal.fieldJumpID = ruin.field_id;

        UICommon ui = FindObjectOfType(typeof(UICommon)) as UICommon;
        if (ui)
        {
            ui.PushMapButton();
        }
    }
    /// <summary>
    /// Claims a ruin's prize through Access with GetPrizeRequestDlgt and shows the prize text with
    /// each &lt;BR&gt; turned into a line break. It then clears m_Examing so another claim can
    /// start.
    /// </summary>
    IEnumerator RequestGetPrize(long ruins_id)
    {
        yield return StartCoroutine(Access(GetPrizeRequestDlgt, ruins_id));
        // The delegate always creates a response: a refused claim (no prize) has no prize_str and
        // opens no window; the common error dialog tells why.
        if (m_getPrizeRespData != null && m_getPrizeRespData.res_code == ServerConst.COMPLETE_CODE)
        {
            string item_text = m_getPrizeRespData.m_data.prize_str.Replace("<BR>", "\n");
            m_ExaminationResultWindow = createExaminationResultWindow(item_text);
            m_LookExaminationResultWindowFlag = true;
        }

        m_Examing = false;
    }
    private RuinNetAccessScript.GetPrizeResponse m_getPrizeRespData;
    ///Process for server request end.
    protected CIResponse GetPrizeRequestDlgt(ServerWebRequest req)
    {
        // Same shape as RuinsListRequestDlgt, but it builds a prize reply.
        m_getPrizeRespData = new RuinNetAccessScript.GetPrizeResponse();
        if (req.isDone && req.error == null)
        {
            RuinNetAccessScript.GetPrizeParse(req.stReturn, m_getPrizeRespData);
        }
        else
        {
            m_getPrizeRespData.error = req.error;
        }

        //For when request ends.
        IndicatorView.Stop();
        m_Mode = EXEC_MODE.EM_NORMAL;
        return m_getPrizeRespData;
    }
    //報酬を確認する.
    private bool m_Examing;
    /// <summary>
    /// Ignores taps while a claim is running or its result window is open, so only one claim is in
    /// progress at a time.
    /// </summary>
    void TapExamination(SIM_RuinsList.Ruin ruin)
    {
        if (m_Examing || m_ExaminationResultWindow != null) return;
        m_Examing = true;
        StartCoroutine(RequestGetPrize(ruin.ruins_id));
    }

    ///拠点報酬OK.
    void TapExaminationResultOk()
    {
        // The list is refetched and rebuilt. Nulling the field after Destroy lets TapExamination
        // accept taps again.
        StartCoroutine(RequestRuinsList());

        UnityEngine.Object.Destroy(m_ExaminationResultWindow);
        m_ExaminationResultWindow = null;
    }

    /// <summary>
    /// Refresh callback handed to every row; the base row calls it once its remaining time drops
    /// below zero.
    /// </summary>
    void Destruction()
    {
		StartCoroutine(RequestRuinsList());
    }

    /// <summary>
    /// Clears and rebuilds only after the reply arrives, so the old rows stay on screen during the
    /// request.
    /// </summary>
    IEnumerator RequestRuinsList()
    {
        yield return StartCoroutine(Access(m_Type, m_Page));
        m_ScrollList.ClearList(true);
        InitList();
    }

    //メニューを押した時.
	void TapMenu()
    {
        // Looks for UICommon on this object only, unlike TapCoord's scene-wide search.
        UICommon ui = GetComponent<UICommon>();
        if (ui)
        {
            ui.SendMessage("PushOtherButton");
        }	

	}

    //もどるを押した時.
    void TapReturn()
	{
        StartCoroutine(WaitFadeOut("City"));
    }

    /// <summary>
    /// Starts prefetching the next scene's data before the 0.2 s fade so the two overlap, locks
    /// input, then loads the scene.
    /// </summary>
    private IEnumerator WaitFadeOut(string next_scene)
    {
        CNetworkPrefetch.instance.Prefetch(next_scene);

        if (UIManager.Exists()) UIManager.instance.LockInput();

        FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);
        SceneTransitionScript.LoadLevel(next_scene);
    }

    /// <summary>
    /// Sends a request only when the page actually changes.
    /// </summary>
    private void SetPage(int page)
    {
        if (page != m_Page)
        {
            m_Page = page;
            StartCoroutine(RequestRuinsList());
        }
    }

    private void TapNext()
    {
        // Clamped to the last page: on page 3 of 3, Min(4, 3) = 3 equals m_Page, so nothing is
        // sent.
        int page = Mathf.Min(m_Page + 1, m_PageMax);
        SetPage(page);
    }
    private void TapBefore()
    {
        // Clamped to page 1: on the first page, Max(0, 1) = 1, so no request is sent.
        int page = Mathf.Max(m_Page - 1, 1);
        SetPage(page);
    }
    private void TapFirst()
    {
        SetPage(1);
    }
    private void TapLast()
    {
        SetPage(m_PageMax);
    }
    private void TapPage()
    {
    }

    private void TapAll()
    {
        // m_Page is zeroed first so SetPage(1) always refetches, even when another tab was already
        // on page 1.
        m_Type = 0;
        m_Page = 0;
        SetPage(1);
    }

    private void TapUser()
    {
        m_Type = 1;
        m_Page = 0;
        SetPage(1);
    }

    private void TapAlliance()
    {
        m_Type = 2;
        m_Page = 0;
        SetPage(1);
    }
}
