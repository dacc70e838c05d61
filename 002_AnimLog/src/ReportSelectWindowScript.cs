/*
 * Shows a paged, tab-filtered list of alliance reports and hands a chosen report, page, map field
 * or mail target back through its read-only properties before TapOK. Start points the working
 * list, slider and page label at the normal fields, then CoStart restores the tab and page from
 * ReportContextScript and runs AccessPage. AccessPage clears the list, takes either a prefetched
 * result or a fresh request built from the shared filter fields, and builds one item per report in
 * InitItems. Tab, paging and confirmed search taps reload through AccessPage, and m_OuterUI holds
 * whichever popup is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ReportNS;

[AddComponentMenu("")]
public class ReportSelectWindowScript : PoleGenericWindowScript
{
	//----------------------------------------------------------
	// Start of Public Member Instances
	//----------------------------------------------------------

	// ノーマルメッセージ
	public GameObject m_NormalList;
	/// <summary>
	/// Template cloned once per report in InitItems; each clone is switched active after
	/// Instantiate.
	/// </summary>
	public GameObject m_PrefabReport;
	public UIScrollList m_NormalScrollList;
	public ArrowSliderScript m_NormalArrowSlider;

	/// <summary>
	/// Working list, slider and page label; Start points them at the m_Normal fields, and all list
	/// code goes through these.
	/// </summary>
	private UIScrollList m_ScrollList;
	private ArrowSliderScript m_ArrowSlider;

	/// <summary>
	/// Radio tabs that encode the list type: GetCurrentListType checks attack, defense and ancient
	/// in that order and returns 0 when none of those is on.
	/// </summary>
	public UIRadioBtn m_TabAll;
	public UIRadioBtn m_TabAttack;
	public UIRadioBtn m_TabDefense;
	public UIRadioBtn m_TabAncient;

	// レポート詳細ウィンドウへのポインタ
	protected GameObject m_OuterUI   = null;

	/// <summary>
	/// 同盟情報参照リクエストへのポインタ
	/// </summary>
	protected CNetUserLookRequest m_UseLookRequest;

	/// <summary>
	/// 通信クラス
	/// </summary>
	public ShopNetAccessScript m_NetAccess;

	/// <summary>
	/// ページ表示
	/// </summary>
	public SpriteText m_NormalPageNumber;

	/// <summary>
	/// ページ表示
	/// </summary>
	private SpriteText m_PageNumber;

	//----------------------------------------------------------
	// Start of Protected Member Instances
	//----------------------------------------------------------

	// 現在の同盟情報取得要求結果
	protected CNetUserListRequest m_NetUserListRequest = new CNetUserListRequest();

	// 同盟情報取得リストアイテム
	protected List<GameObject> m_ReportItems           = new List<GameObject>();

	// 同盟情報取得リスト
	protected List<ReportDataAdapter> m_ReportList      = new List<ReportDataAdapter>();

	// 同盟情報参照要求
	protected CNetAllianceLookRequest m_NetAllianceLookRequest = new CNetAllianceLookRequest();

	// 現在のページ
	protected int m_CurrentPage                        = 0;

	// トータルページ
	protected int m_TotalPage                          = 0;

	// アイテムなし表示
	public SpriteText m_NoItemText;

	/// <summary>
	/// Results read after TapOK: m_FieldId from TapLocation, m_MailUserName from OnMail, and
	/// m_Type, m_Page and m_Current from TapReport; the -1 and null defaults remain when that path
	/// was not taken.
	/// </summary>
	private int m_FieldId                              = -1;
	private string m_MailUserName                      = null;
	private int m_Type                                 = -1;
	private int m_Page                                 = 1;
	private SIM_ReportList.SIM_Report m_Current        = null;

	//----------------------------------------------------------
	// Start of Public Member Instances
	//----------------------------------------------------------
	/// <summary>
	/// Awake
	/// </summary>
	public override void Awake()
	{
		base.Awake();
	}

	public int fieldId
	{
		get { return m_FieldId; }
	}

	public string mailUserName
	{
		get { return m_MailUserName;}
	}

	public int type
	{
		get { return m_Type; }
	}

	public int page
	{
		get { return m_Page; }
	}

	public SIM_ReportList.SIM_Report Current
	{
		get { return m_Current; }
	}

	/*----------------------------------------------------------------
	 * 
	 * Start Protected Member Instances
	 * 
	----------------------------------------------------------------*/
	private int GetCurrentListType()
	{
		if (m_TabAttack.Value)
		{
			return 1;
		}
		else if (m_TabDefense.Value)
		{
			return 2;
		}
		else if (m_TabAncient.Value)
		{
			return 27;
		}
		else
		{
			return 0;
		}
	}

	private void SetCurrentListType(int type)
	{
		// Unknown types fall to case 0, and type 3 turns all four tabs off, so a later
		// GetCurrentListType call returns 0.
		switch (type)
		{
		default:
		case 0:
			m_TabAll.Value = true;
			m_TabAttack.Value = false;
			m_TabDefense.Value = false;
			m_TabAncient.Value = false;
			break;
		case 1:
			m_TabAll.Value = false;
			m_TabAttack.Value = true;
			m_TabDefense.Value = false;
			m_TabAncient.Value = false;
			break;
		case 2:
			m_TabAll.Value = false;
			m_TabAttack.Value = false;
			m_TabDefense.Value = true;
			m_TabAncient.Value = false;
			break;
		case 3:
			// 使用しないアイテム
			m_TabAll.Value = false;
			m_TabAttack.Value = false;
			m_TabDefense.Value = false;
			m_TabAncient.Value = false;
			break;
		case 27:
			m_TabAll.Value = false;
			m_TabAttack.Value = false;
			m_TabDefense.Value = false;
			m_TabAncient.Value = true;
			break;
		}
	}

	/// <summary>
	/// アイテム初期化
	/// </summary>
	private IEnumerator InitItems()
	{
		// Item whose report_id matches ReportContextScript.Current, used to scroll back to the
		// last opened report once the list is filled.
		GameObject PrevRead = null;

		// No Item表示Off
		m_NoItemText.gameObject.SetActive(false);

		// アイテムがない場合
		if (m_ReportList.Count <= 0)
		{
			// Empty page: the no-item text is shown and the loop below adds nothing.
			m_NoItemText.gameObject.SetActive(true);
			m_NoItemText.Text = MLTable.GetString(2223);
		}

		// 新しいアイテムを生成
		for (int i=0; i<m_ReportList.Count; i++)
		{
			// 一覧用インスタンス作成
			GameObject childTemplate;
			// A failed clone is skipped, so m_ReportItems can end up shorter than m_ReportList.
			childTemplate = Instantiate(m_PrefabReport) as GameObject;
			if (childTemplate == null)
			{
				continue;
			}
			childTemplate.SetActive(true);

			// Each item gets the same three callbacks with its own adapter: report tap, location
			// tap and item search.
			ReportListItemScript script = childTemplate.GetComponentInChildren<ReportListItemScript>();
			// 情報設定
			script.Set(m_ReportList[i], new ReportListItemScript.Callback(TapReport),  new ReportListItemScript.Callback(TapLocation), new ReportListItemScript.Callback(TapItemSearch), ReportApplicationScript.MODE.NORMAL);

			// オブジェクトを追加
			m_ReportItems.Add(childTemplate);

			// The saved current report is cleared on the first match, so only one item is marked
			// for scrolling even if report_ids repeat.
			if (ReportContextScript.Current != null)
			{
				if (script.m_SimReport.m_SimReport.report_id == ReportContextScript.Current.report_id)
				{
					PrevRead = childTemplate;
					ReportContextScript.Current = null;
				}
			}
		}

		// アイテムを表示
		m_ScrollList.ClearList(false); 
		// Items are added only after every clone is set up, then AdjustSlider syncs the arrows to
		// the new list length.
		for (int i=0; i<m_ReportItems.Count; i++)
		{
			GameObject listitem = m_ReportItems[i];
			m_ScrollList.AddItem(listitem);
		}

		m_ArrowSlider.AdjustSlider();

		if (PrevRead != null)
		{
			UIListItemContainer container = PrevRead.GetComponent<UIListItemContainer>();
			if (container != null)
			{
				m_ScrollList.ScrollToItem(container, 0.0f);
			}
		}
		// Runs without waiting; it is a coroutine so AccessPage can yield on it.
		yield break;
	}

	/// <summary>
	/// Empties the scroll list first, then destroys each clone and nulls its slot, so no stale item
	/// carries into the next page.
	/// </summary>
	private void Clear()
	{
		// アイテムを消し込む
		m_ScrollList.ClearList(false); 
		m_ReportList.Clear();

		for (int i=0; i<m_ReportItems.Count; i++)
		{
			if (m_ReportItems[i] != null)
			{
				Destroy(m_ReportItems[i].gameObject);
				m_ReportItems[i] = null;
			}
		}

		m_ReportItems.Clear();
	}
	
	/// <summary>
	/// Waits one frame at a time while the shared prefetch is busy, then adopts its result as the
	/// list request and resets the prefetch state.
	/// </summary>
	private IEnumerator WaitPrefetch()
	{
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}

		m_NetUserListRequest = CReportPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	/// <summary>
	/// ページにアクセスする
	/// </summary>
	private IEnumerator AccessPage(int type, int number)
	{
		// Without a network accessor nothing runs and the current list is left untouched.
		if(m_NetAccess == null)
		{
			yield break;
		}

		// リスト消去
		Clear();

		// プリフェッチしている場合は
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE)
		{
			// A started prefetch supplies the result in place of a new request; type and number
			// are not used on this path.
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		{
			// 一覧リクエスト作成
			// 初期化
			m_NetUserListRequest.Init(type, number
			,ReportContextScript.m_FilterNameType
			,ReportContextScript.m_FilterName
			,ReportContextScript.m_FilterCoordType
			,ReportContextScript.m_FilterCoordX
			,ReportContextScript.m_FilterCoordY
			);
			
			// 同盟情報取得
			yield return StartCoroutine(m_NetAccess.Access(m_NetUserListRequest));
		}

		// On error the shared filters return to none so the next access is unfiltered; the list
		// stays empty because Clear already ran.
		if(m_NetUserListRequest.IsError())
		{
			// フィルタリングを解除する
			ReportContextScript.m_FilterNameType = 0;
			ReportContextScript.m_FilterName = string.Empty;
			ReportContextScript.m_FilterCoordType = 0;
			ReportContextScript.m_FilterCoordX = 0;
			ReportContextScript.m_FilterCoordY = 0;
			yield break;
		}

		// ページ挿入
		m_CurrentPage = Math.Max(m_NetUserListRequest.ResponseData.data.page , 1);
		m_TotalPage = Math.Max(m_NetUserListRequest.ResponseData.data.page_max, 1);

		// ページ数表示
		m_PageNumber.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);

		// ページ数が0だったら抜ける
		if (m_TotalPage <= 0)
		{
			yield break;
		}

		// レポートリストの挿入
		for (int i=0; i<m_NetUserListRequest.ResponseData.data.reports.Length; i++)
		{
			// Each adapter keeps the whole response data besides its report, because
			// CoCallOtherWindow reads the list type and page from m_SimList.
			ReportDataAdapter adapter = new ReportDataAdapter();
			adapter.m_SimList   = m_NetUserListRequest.ResponseData.data;
			adapter.m_SimReport = m_NetUserListRequest.ResponseData.data.reports[i];
			m_ReportList.Add(adapter);
		}

		yield return StartCoroutine(InitItems());
	}

	private IEnumerator CoStart()
	{
		// 現在の一覧タイプを保管
		SetCurrentListType( ReportContextScript.Type );

		// Tabs are set first so the type read back here matches the restored
		// ReportContextScript.Type, or is 0 when no tab matches it.
		yield return StartCoroutine(AccessPage( GetCurrentListType(), ReportContextScript.Page ));

		if(m_NetUserListRequest.IsError())
		{
			yield break;
		}
	}

	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		ReportContextScript.SetAllianceMode(true);

		m_ScrollList = m_NormalScrollList;
		m_ArrowSlider = m_NormalArrowSlider;
		m_PageNumber = m_NormalPageNumber;

		// List requests run in alliance mode, and report lookups go through the alliance look
		// request held in m_UseLookRequest.
		m_NetUserListRequest.Mode = CNetUserListRequest.MODE.ALLIANCE;
		m_UseLookRequest = m_NetAllianceLookRequest;

		StartCoroutine(CoStart());
	}
	
	private void OnTapMode()
	{
		// Page counters reset before page 1 of the newly chosen tab is loaded.
		m_CurrentPage = 0;
		m_TotalPage   = 0;

		StartCoroutine(AccessPage(GetCurrentListType(), 1));
	}

	private void TapAll()
	{
		SetCurrentListType( 0 );
		OnTapMode();
	}

	private void TapAttack()
	{
		SetCurrentListType(1);
		OnTapMode();
	}

	private void TapDefense()
	{
		SetCurrentListType(2);
		OnTapMode();
	}

	private void TapAncient()
	{
		SetCurrentListType(27);
		OnTapMode();
	}

	private void TapOthers()
	{
		// Type 3 turns every tab off, so this reload asks for type 0.
		SetCurrentListType(3);
		OnTapMode();
	}
	
	private void TapReport( ReportDataAdapter report )
	{
		// Report types 24, 25, 28 and 3 open the detail popup in place; any other type stores the
		// current tab, page and report and finishes through TapOK.
		switch (report.m_SimReport.type)
		{
		case 24:
		case 25:
		case 28:
		case 3:
			CallOtherWindow(report);
			break;
		default:
			m_Type = GetCurrentListType();
			m_Page = m_CurrentPage;
			m_Current = report.m_SimReport;
			TapOK();
			break;
		}
	}

	private void TapLocation( ReportDataAdapter report)
	{
		// The map field comes from the lx and ly of the battle's defense side.
		m_FieldId = ServerUtility.GetMapFieldId( report.m_SimReport.battle.defense.lx, report.m_SimReport.battle.defense.ly);
		TapOK();
	}
	
	private IEnumerator CoCallOtherWindow( ReportDataAdapter report )
	{
		// Only reports with open_flg 0 or less send a look request; they are then marked opened
		// locally, and both unread counters drop by one, floored at 0.
		if (report.m_SimReport.open_flg <= 0)
		{
			if ((bool)m_NetAccess)
			{
				m_UseLookRequest.Init(report.m_SimReport.report_id, report.m_SimList.type, report.m_SimList.page);
				yield return StartCoroutine(m_NetAccess.Access(m_UseLookRequest));
			}
			
			// 確認済みにする
			report.m_SimReport.open_flg = 1;
			m_NetUserListRequest.ResponseData.data.no_read_num_all   -= 1;
			m_NetUserListRequest.ResponseData.data.no_read_num_other -= 1;
			m_NetUserListRequest.ResponseData.data.no_read_num_all   = Mathf.Max(0, m_NetUserListRequest.ResponseData.data.no_read_num_all);
			m_NetUserListRequest.ResponseData.data.no_read_num_other = Mathf.Max(0, m_NetUserListRequest.ResponseData.data.no_read_num_other);
		}
		
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}
		
		m_OuterUI = GameObject.Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportOtherWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			yield break;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);
		// The popup is placed 2 lower on z than this window, as the page and search windows are.
		m_OuterUI.transform.localPosition = new Vector3(0, 0, this.transform.localPosition.z - 2);

		ReportOtherWindowScript script = m_OuterUI.GetComponent<ReportOtherWindowScript>();
		
		// null check
		if (script != null)
		{
			// The popup reports back through OnOK, OnMail and OnClose, which only drop the
			// m_OuterUI reference.
			script.SetInitData( report.m_SimReport );
			script.DlgtOnOK = this.OnOK;
			script.DlgtOnMail = this.OnMail;
			script.DlgtOnClose = this.OnClose;
		}
	}

	public void CallOtherWindow( ReportDataAdapter report )
	{
		StartCoroutine(CoCallOtherWindow(report));
	}

	/// <summary>
	/// Stores the mail target and finishes through TapOK.
	/// </summary>
	private void OnMail(string target_username)
	{
		m_MailUserName = target_username;

		m_OuterUI = null;
		TapOK();
	}

	private void OnOK()
	{
		m_OuterUI = null;
	}

	private void OnClose()
	{
		m_OuterUI = null;
	}

	/// <summary>
	/// Destroys whichever popup m_OuterUI still holds.
	/// </summary>
	private void CloseWindow()
	{
		if (m_OuterUI)
		{
			Destroy(m_OuterUI);
			m_OuterUI = null;
		}
	}

	/// <summary>
	/// Skips the request when the target equals the shown page; e.g. TapNext on page 5 of 5 gives
	/// Math.Min(6, 5) = 5 and does nothing.
	/// </summary>
	private void SetPage( int page )
	{
		if ( page != m_CurrentPage )
		{
			StartCoroutine(AccessPage( GetCurrentListType(), page));
		}
	}

	/// <summary>
	/// ページング：次
	/// </summary>
	private void TapNext()
	{
		int page = Math.Min(m_CurrentPage+1, m_TotalPage);	
		SetPage( page );
	}

	/// <summary>
	/// ページング：前
	/// </summary>
	private void TapBefore()
	{
		// Floored at 1, so on page 1 this asks for page 1 and SetPage drops it.
		int page = Math.Max(m_CurrentPage-1, 1);	
		SetPage( page );
	}

	/// <summary>
	/// ページング：先頭
	/// </summary>
	private void TapFirst()
	{
		SetPage(1);
	}

	/// <summary>
	/// ページング：末尾
	/// </summary>
	private void TapLast()
	{
		// Before any successful load both counters are 0, so this does nothing.
		SetPage(m_TotalPage);
	}

	/// <summary>
	/// ページング：指定
	/// </summary>
	private IEnumerator CoPage()
	{
		GameObject obj = GameObject.Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportInputPageWindow")) as GameObject;

		if (obj == null)
		{
			yield break;
		}
		// 座標上げ
		obj.transform.localPosition = new Vector3(0, 0, this.transform.localPosition.z - 2);
		SceneManager.AppendSceneRoot(obj);

		// スクリプト取得
		PresentInputPageWindowScript script = obj.GetComponent<PresentInputPageWindowScript>();

		if (script == null)
		{
			yield break;
		}

		// Seeds the window with the current and total page, then polls each frame until its status
		// leaves SCREEN_DETAIL.
		script.Init(m_CurrentPage, m_TotalPage);

		// Windowを表示してStatus変化を待つ
		while (script.Status == PresentInputPageWindowScript.STATUS.SCREEN_DETAIL)
		{
			yield return null;
		}

		// Status and chosen page are read before the window is destroyed; CLOSE or CANCEL stops
		// here, and any other status passes the page to SetPage.
		PresentInputPageWindowScript.STATUS status = script.Status;
		int stackedPage                            = script.GetPage();

		// オブジェクト破棄
		GameObject.Destroy(obj);

		switch (status)
		{
		case PresentInputPageWindowScript.STATUS.CLOSE:
		case PresentInputPageWindowScript.STATUS.CANCEL:
				yield break;
		}
		SetPage( stackedPage );
	}

	/// <summary>
	/// ページング：指定
	/// </summary>
	private void TapPage()
	{
		StartCoroutine(CoPage());
	}

	/// <summary>
	/// Prefills the search window either from one side of a report or from the saved filters; only
	/// on OK are its values written back to ReportContextScript and page 1 reloaded.
	/// </summary>
	private IEnumerator CoSearch( ReportDataAdapter report = null, ReportSelectSearchWindowScript.SELECT_STATUS select = ReportSelectSearchWindowScript.SELECT_STATUS.NONE )
	{
		m_OuterUI = GameObject.Instantiate( ResourceManager.Load("SIM/UI/ReportSearchWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			yield break;
		}

		m_OuterUI.transform.localPosition = new Vector3(0, 0, this.transform.localPosition.z - 2);
		SceneManager.AppendSceneRoot(m_OuterUI);

		ReportSearchWindowScript script = m_OuterUI.GetComponent<ReportSearchWindowScript>();
		script.Mode = m_NetUserListRequest.Mode;

		if (report != null)
		{
			SIM_ReportList.SIM_Report rep = report.m_SimReport;
			switch (select)
			{
			// Player choices turn attack and defense on with location off, location choices the
			// reverse; in each case name and coordinates come from the chosen side.
			case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_PLAYER:
				script.EnablePlayer   = true;
				script.PlayerName     = rep.battle.attack.user_name;
				script.Attack         = true;
				script.Defense        = true;
				script.EnableLocation = false;
				script.LocationX      = rep.battle.attack.lx;
				script.LocationY      = rep.battle.attack.ly;

				break;
			case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_LOCATION:
				script.EnablePlayer   = false;
				script.PlayerName     = rep.battle.attack.user_name;
				script.Attack         = false;
				script.Defense        = false;
				script.EnableLocation = true;
				script.LocationX      = rep.battle.attack.lx;
				script.LocationY      = rep.battle.attack.ly;
				break;
			case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_PLAYER:
				script.EnablePlayer   = true;
				script.PlayerName     = rep.battle.defense.user_name;
				script.Attack         = true;
				script.Defense        = true;
				script.EnableLocation = false;
				script.LocationX      = rep.battle.defense.lx;
				script.LocationY      = rep.battle.defense.ly;
				break;
			case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_LOCATION:
				script.EnablePlayer   = false;
				script.PlayerName     = rep.battle.defense.user_name;
				script.Attack         = false;
				script.Defense        = false;
				script.EnableLocation = true;
				script.LocationX      = rep.battle.defense.lx;
				script.LocationY      = rep.battle.defense.ly;
				break;
			}
		}
		else
		{
			// Saved name type maps back to checkboxes: 1 defense, 2 attack, 3 both; 0 leaves the
			// player fields as the window set them.
			switch (ReportContextScript.m_FilterNameType)
			{
			case 2:
				script.EnablePlayer   = true;
				script.PlayerName     = ReportContextScript.m_FilterName;
				script.Attack         = true;
				break;
			case 1:
				script.EnablePlayer   = true;
				script.PlayerName     = ReportContextScript.m_FilterName;
				script.Defense        = true;
				break;
			case 3:
				script.EnablePlayer   = true;
				script.PlayerName     = ReportContextScript.m_FilterName;
				script.Attack         = true;
				script.Defense        = true;
				break;
			}

			if (ReportContextScript.m_FilterCoordType != 0)
			{
				script.EnableLocation = true;
			}

			// Coordinates are copied even with the location filter off, so the window shows the
			// last values used.
			script.LocationX      = ReportContextScript.m_FilterCoordX;
			script.LocationY      = ReportContextScript.m_FilterCoordY;
		}

		while (script.Status == PoleGenericWindowScript.STATUS.SCREEN_DETAIL)
		{
			yield return null;
		}

		PoleGenericWindowScript.STATUS status = script.Status;

		if (status == PoleGenericWindowScript.STATUS.OK)
		{
			// 検索パラメータを読み込む
			if ( script.EnablePlayer == false)
			{
				// Turning the player filter off resets only the type; the stored name stays.
				ReportContextScript.m_FilterNameType = 0;
			}
			else
			{
				ReportContextScript.m_FilterName = script.PlayerName;

				// Inverse of the prefill mapping: both checked gives 3, attack only 2, defense
				// only 1, neither 0.
				if ( script.Attack && script.Defense)
				{
					ReportContextScript.m_FilterNameType = 3;
				}
				else if ( script.Attack )
				{
					ReportContextScript.m_FilterNameType = 2;
				}
				else if ( script.Defense )
				{
					ReportContextScript.m_FilterNameType = 1;
				}
				else
				{
					ReportContextScript.m_FilterNameType = 0;
				}
			}

			if (script.EnableLocation)
			{
				// Any enabled location filter is stored as coordinate type 2, and the coordinates
				// are copied in both cases.
				ReportContextScript.m_FilterCoordType = 2;
			}
			else
			{
				ReportContextScript.m_FilterCoordType = 0;
			}

			ReportContextScript.m_FilterCoordX = script.LocationX;
			ReportContextScript.m_FilterCoordY = script.LocationY;
		}

		Destroy(m_OuterUI);
		m_OuterUI = null;

		if (status != PoleGenericWindowScript.STATUS.OK)
		{
			yield break;
		}

		yield return StartCoroutine(AccessPage(GetCurrentListType(), 1));
	}
	
	/// <summary>
	/// 連絡先を確認する
	/// </summary>
	private IEnumerator CoSelectSearch( ReportDataAdapter report )
	{
		// Select-search window for one report; the side and kind picked there become the prefill
		// for CoSearch.
		m_OuterUI = GameObject.Instantiate( ResourceManager.Load("SIM/Report/Prefabs/ReportSelectSearchWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			yield break;
		}
		
		m_OuterUI.transform.localPosition = new Vector3(0, 0, this.transform.localPosition.z - 2);
		SceneManager.AppendSceneRoot(m_OuterUI);
		
		ReportSelectSearchWindowScript script = m_OuterUI.GetComponent<ReportSelectSearchWindowScript>();
		script.SetInitData( report.m_SimReport, m_NetUserListRequest.Mode );

		// Waits while the window is open and nothing is selected; either change ends the wait.
		while (script.Status == PoleGenericWindowScript.STATUS.SCREEN_DETAIL
		    && script.SelectStatus == ReportSelectSearchWindowScript.SELECT_STATUS.NONE)
		{
			yield return null;
		}
		
		ReportSelectSearchWindowScript.SELECT_STATUS status = script.SelectStatus;
		script = null;

		Destroy(m_OuterUI);
		m_OuterUI = null;
		
		// Only the four concrete selections open the search window; NONE or any other value ends
		// here.
		switch( status )
		{
		case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_PLAYER:
		case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_LOCATION:
		case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_PLAYER:
		case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_LOCATION:
			yield return StartCoroutine(CoSearch(report, status));
			break;
		}
	}

	/// <summary>
	/// Clears the search lock only after the whole select and search chain, including any reload,
	/// has finished.
	/// </summary>
	private IEnumerator CoSelectSearchMng(ReportDataAdapter report)
	{
		yield return StartCoroutine(CoSelectSearch(report));
		m_bSearchLock = false;
	}

	private IEnumerator CoSearchMng()
	{
		yield return StartCoroutine(CoSearch(null, ReportSelectSearchWindowScript.SELECT_STATUS.NONE));

		m_bSearchLock = false;
	}

	/// <summary>
	/// Blocks a second search from starting while one runs; TapItemSearch and TapSearch set it, and
	/// the two manager coroutines clear it.
	/// </summary>
	private bool m_bSearchLock = false;

	/// <summary>
	/// リストの連絡先を確認する
	/// </summary>
	private void TapItemSearch( ReportDataAdapter report )
	{
		if (m_bSearchLock)
		{
			return;
		}
		m_bSearchLock = true;
		StartCoroutine(CoSelectSearchMng(report));
	}

	/// <summary>
	/// 検索リストを確認する
	/// </summary>
	private void TapSearch()
	{
		if (m_bSearchLock)
		{
			return;
		}
		m_bSearchLock = true;
		StartCoroutine(CoSearchMng());
	}
}
