/*
 * Runs the screen for writing a reply to a BBS thread on one of three boards: the alliance board
 * (DEFAULT), the join board or the world board, chosen by AppGlobal's BBS transition. The draft is
 * typed on a SimpleKeyboard and capped at 500 characters, and template tokens or map coordinates
 * can be appended to it. ShowText renders the draft into the visible body, with templates
 * highlighted and coordinates turned into links. On the alliance board a battle report can be
 * attached; picking or viewing one leaves for the ReportBattle scene, and the title, body and
 * report are saved in static context classes so that Start can restore them on return. Submitting
 * sends the request for the current board and, on success, fades back to the thread content scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceBBS_WritingAppScript : AllianceAppBaseScript
{
	/// <summary>
	/// Board the reply goes to; read once in Start, it picks the request that CoRes sends.
	/// </summary>
	private AppGlobal.BBSTransition m_bbs_type;
	public SystemText_Active2Script m_Title;
	/// <summary>
	/// Raw draft as sent, with template tokens still in it; m_Body only shows the rendered form
	/// that ShowText produces.
	/// </summary>
	public string m_BodyText;
	public WebText m_Body;
	public SimpleKeyboard m_Keyboard;
	/// <summary>
	/// True while the keyboard is open; Update polls the keyboard only in this state.
	/// </summary>
	protected bool m_Opened = false;

	/// <summary>
	/// True while the map point selector is open, which keeps Update from showing the body over it.
	/// </summary>
	protected bool m_MapPoint = false;

	// 報告参照
	public UIButton m_BtnLogAdd;
	public UIButton m_BtnLogDel;
	public UIButton m_BtnLogShow;

	/// <summary>
	/// Type, page and report of the attachment; m_Report null means none is attached, and CoRes
	/// then sends report_id -1.
	/// </summary>
	private int m_Type = 0;
	private int m_Page = 1;
	private SIM_ReportList.SIM_Report m_Report = null;
	/// <summary>
	/// One reusable request object per board; CoRes re-initialises the matching one on each submit.
	/// </summary>
	protected AllianceBBS.CNetBBSResRequest m_ResRequest = new AllianceBBS.CNetBBSResRequest();
	protected AllianceJoinBBS.CNetBBSResRequest m_ResRequest_join = new AllianceJoinBBS.CNetBBSResRequest();
	protected AllianceWorldBBS.CNetBBSResRequest m_ResRequest_world = new AllianceWorldBBS.CNetBBSResRequest();
	/// <summary>
	/// Set by the request's error callback so that Update does not show the body behind the error
	/// dialog.
	/// </summary>
	private bool m_bInError = false;

	protected bool m_bTemplateSelecting = false;
	protected bool m_bReportSelecting = false;

	/// <summary>
	/// The Add button shows only when no report is attached; Delete and Show show only when one is.
	/// </summary>
	private void SetLogButtonState(bool addEnable)
	{
		m_BtnLogAdd.gameObject.SetActive(addEnable);
		m_BtnLogDel.gameObject.SetActive(!addEnable);
		m_BtnLogShow.gameObject.SetActive(!addEnable);
	}

	/// <summary>
	/// Undoes Start's QuitManager registration in reverse order, so the back key goes back to the
	/// previous handler.
	/// </summary>
	void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();
		ReportContextScript.OnSceneChange();
	}

	public override void Start()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);

		// ToLog sets this to false before leaving for the report scene; it is set back to true on
		// every entry here.
		ReportContextScript.SetDestroyFlg(true);

			m_bbs_type = AppGlobal.GetBBSTransition(false);

		// Pairs with SetTansitionAddReport in ToLog. When it returns true, the draft saved there
		// is restored below.
		bool bReportAdd = AllianceBBSContextScript.RecvTansitionAddReport();
		if(m_bbs_type == AppGlobal.BBSTransition.DEFAULT)
		{
			if(bReportAdd)
			{
				m_Title.Text = AllianceBBSContextScript.s_Title;
				m_BodyText = AllianceBBSContextScript.s_BodyText;
				ShowText(m_BodyText);
				// When s_RetAdd is true, the report chosen in the report scene is taken over and
				// its context cleared. Otherwise the report selector opens again.
				if( AllianceBBSContextScript.s_RetAdd == true )
				{
					m_Type	= ReportContextScript.Type;
					m_Page	= ReportContextScript.Page;
					m_Report= ReportContextScript.Current;
					ReportContextScript.Clear();
					SetLogButtonState(false);
				}
				else
				{
					SetLogButtonState(true);
					StartCoroutine( this.CoReportSelect() );
				}
			}
			else
			{
				SetLogButtonState(true);
			}
		}
		else
		{
			// The join and world boards offer no report attachment, so all three report buttons
			// are hidden.
			m_BtnLogAdd.gameObject.SetActive(false);
			m_BtnLogDel.gameObject.SetActive(false);
			m_BtnLogShow.gameObject.SetActive(false);
		}
		base.Start();
	}

	private void TapReturn()
	{
		StartCoroutine(WaitFadeOut("AllianceBBS_Content"));
	}

	/// <summary>
	/// Fades the body text together with the scene fade.
	/// </summary>
	protected override IEnumerator WaitFadeOut(string next_scene)
	{
		if(m_Body != null)
		{
			m_Body.FadeOut();
		}

		return base.WaitFadeOut(next_scene);
	}

	/// <summary>
	/// Installed as the request's error handler; hides the body while the error dialog is up.
	/// </summary>
	void OnErrorDialog()
	{
		m_bInError = true;
		this.m_Body.Hide();
	}

	IEnumerator CoRes()
	{
		int report_id = -1;
		if(m_Report != null)
		{
			report_id = m_Report.report_id;
		}
		if(m_bbs_type == AppGlobal.BBSTransition.DEFAULT)
		{
			// Only the alliance board request carries a report ID.
			m_ResRequest.Init(AllianceBBSContextScript.s_Thread.thread_id, m_BodyText, report_id);
			m_ResRequest.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_ResRequest));
			// Cleared once the access ends, whatever its result, so that Update can show the body
			// again.
			m_bInError = false;
			// On failure the screen stays, with the draft kept.
			if( m_ResRequest.IsError() == true )
			{
				// リクエスト失敗
				yield break;
			}

		}
		else if(m_bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			m_ResRequest_join.Init(AllianceJoinBBSContextScript.s_Thread.thread_id, m_BodyText);
			m_ResRequest_join.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_ResRequest_join));
			m_bInError = false;
			if( m_ResRequest_join.IsError() == true )
			{
				// リクエスト失敗
				yield break;
			}
		}
		else if(m_bbs_type == AppGlobal.BBSTransition.WorldBBS)
		{
			m_ResRequest_world.Init(AllianceWorldBBSContextScript.s_Thread.thread_id, m_BodyText);
			m_ResRequest_world.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_ResRequest_world));
			m_bInError = false;
			if( m_ResRequest_world.IsError() == true )
			{
				// リクエスト失敗
				yield break;
			}
		}

		// Reached after a successful send, or when m_bbs_type matches none of the three boards, in
		// which case nothing is sent.
		TapReturn();
	}

	private void TapSubmit()
	{
		StartCoroutine( this.CoRes() );
	}

	private void TapWrite()
	{
		// Ignores taps while the keyboard is already open.
		if (m_Opened == true) {
			return;
		}
		m_Opened = true;
		m_Keyboard.SetDefaultText(this.m_BodyText);
		m_Keyboard.Open(true);
	}
	
	void Update()
	{
		// Shows the body again once no overlay menu, error dialog, map selector or selection
		// window needs it hidden.
		if(m_OuterUI == null && !m_bInError && !m_MapPoint && !m_bTemplateSelecting && !m_bReportSelecting && !m_Body.IsShow())
		{
			m_Body.Show();
		}

		if (m_Opened == true) {
			string outS = m_Keyboard.GetText();
			// Caps the text, e.g. a 620-character entry keeps its first 500 characters.
			outS = outS.Substring(0, System.Math.Min(outS.Length, 500));
			// Closing the keyboard in either way commits the text; there is no discard path.
			if (m_Keyboard.IsDone() == true || m_Keyboard.IsActive() == false) {
				this.m_BodyText = outS;
				m_BodyText = HTMLUtility.LineFeedTemplate(m_BodyText);
				ShowText(this.m_BodyText);
				m_Keyboard.Close();
				m_Opened = false;
			}
		}
	}

	/// <summary>
	/// Opens the shared menu overlay and hides the body under it. Update shows the body again only
	/// once m_OuterUI is null.
	/// </summary>
	public override void TapMenu()
	{
		// Web通信中は無効
		if(m_OuterUI != null)
		{
			return;
		}

		UICommon uiCommon = GetComponent<UICommon>() as UICommon;
		if (uiCommon)
		{
			uiCommon.PushOtherButton();
		}

		m_OuterUI = GameObject.Find("OtherFolder(Clone)");
		
		if (m_OuterUI == null) {
			return;
		}
		
		this.m_Body.Hide();
	}

	/// <summary>
	/// Fetches the mail bookmark list and, in the complete callback, opens a map point selector; a
	/// chosen coordinate string is appended to the draft.
	/// </summary>
	private void TapMapPoint()
	{
		System.Action<Dictionary<string, object>> complete = (Dictionary<string, object> dict) =>
		{
			MailParser.BookmarkList bookmarkList = new MailParser.BookmarkList(dict);

			var instObj		= ResourceManager.Load("Window/MapPointSelector");
			var windowObj	= Instantiate(instObj) as GameObject;
			SceneManager.AppendSceneRoot(windowObj);
			// z of -4, against the -3 used by the template and report windows.
			Vector3 pos = new Vector3(0.0f, 0.0f, -4.0f);
			windowObj.transform.localPosition = pos;
			var script		= windowObj.GetComponent<MapPointSelectorScript>() as MapPointSelectorScript;

			// The appended coordinate is turned into a link by ShowText through
			// GenerateLinkOfCoordinates.
			System.Action<string> onOK = delegate (string coordinate) {
				m_BodyText += coordinate;
				m_BodyText = HTMLUtility.LineFeedTemplate(m_BodyText);
				ShowText(m_BodyText);
				m_Body.Show();
				m_MapPoint = false;
			};
			System.Action onCancel = delegate () {
				m_Body.Show();
				m_MapPoint = false;
			};
			// The body is hidden and the flag set before the window opens, so Update leaves it
			// hidden until OK or Cancel resets the flag.
			m_Body.Hide();
			m_MapPoint = true;
			script.OpenWindow(bookmarkList, onOK, onCancel);
		};

		// This callback and onError are empty, so the selector opens only from the complete
		// callback.
		System.Action<Dictionary<string, object>> nonBookmarkComplete = delegate(Dictionary<string, object> dict) {
		};

		ServerWebRequest.ErrorDelegate onError = delegate(ServerConst.RESPONSE_TYPE type, bool isFatal){};
		MailUpdater.MailBookmarkList bookmarklist = new MailUpdater.MailBookmarkList(onError, complete, nonBookmarkComplete);
	}

	private void TapTemplate()
	{
		StartCoroutine(this.CoTemplateSelectMng());
	}

	/// <summary>
	/// Guards against a second template window and hides the body while one is open.
	/// </summary>
	IEnumerator CoTemplateSelectMng()
	{
		if(m_bTemplateSelecting == true)
		{
			yield break;
		}

		this.m_Body.Hide();
		m_bTemplateSelecting = true;

		yield return StartCoroutine(this.CoTemplateSelect());

		m_bTemplateSelecting = false;
		this.m_Body.Show();

	}

	/// <summary>
	/// Polls the window's Status each frame until it leaves WAITING. Only an OK result with a
	/// selected item changes the draft.
	/// </summary>
	IEnumerator CoTemplateSelect()
	{
		var window = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/AllianceBBSTemplateWindow")) as GameObject;
		SceneManager.AppendSceneRoot(window);
		window.transform.localPosition = new Vector3(0f, 0f, -3.0f );
		AllianceBBSTemplateWindowScript script = window.GetComponent<AllianceBBSTemplateWindowScript>();
		script.SetInitData( AppGlobal.BBSTemplate );
		while (script.Status == PoleGenericWindowScript.STATUS.WAITING)
		{
			yield return null;
		}

		PoleGenericWindowScript.STATUS ret				= script.Status;
		AllianceBBSTemplateItemScript itemScript		= script.Selected;
		
		// The window is destroyed before its result is applied; the status and item were read out
		// beforehand.
		Destroy( window );
		window	= null;
		script	= null;

		if(ret != PoleGenericWindowScript.STATUS.OK || itemScript == null)
		{
			yield break;
		}

		// Appends the template's replace token, not its message; ShowText substitutes the message
		// for display only.
		this.m_BodyText += itemScript.m_Template.replace;
		this.m_BodyText = HTMLUtility.LineFeedTemplate(this.m_BodyText);
		ShowText( m_BodyText);
	}

	/// <summary>
	/// Replaces each template token with its message in colour tags, e.g. a token "{A}" with
	/// message "Attack" turns "Go {A}" into "Go [#FFD800]Attack[#FFFFFF]". It then applies
	/// ProcessHTMLSPCharacter and links coordinates.
	/// </summary>
	private void ShowText(string text)
	{
		if(AppGlobal.BBSTemplate != null)
		{
			foreach(BBSTemplate temp in AppGlobal.BBSTemplate)
			{
				text = text.Replace(temp.replace, "[#FFD800]" + temp.msg + "[#FFFFFF]");
			}
		}
		text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(text), "#FFFFFF");
		m_Body.Text = text;
	}

	/// <summary>
	/// Fades the body in and sets the title from the current thread's subject on whichever board
	/// the transition names.
	/// </summary>
	protected override IEnumerator InitItems()
	{
		if(m_Body != null)
		{
			m_Body.FadeIn();
		}

		AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition(false);
		if(bbs_type == AppGlobal.BBSTransition.DEFAULT)
		{
			m_Title.Text	= AllianceBBSContextScript.s_Thread.subject;
		}
		else if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			m_Title.Text	= AllianceJoinBBSContextScript.s_Thread.subject;
		}
		else if(bbs_type == AppGlobal.BBSTransition.WorldBBS)
		{
			m_Title.Text	= AllianceWorldBBSContextScript.s_Thread.subject;
		}

		yield return null;
	}

	/// <summary>
	/// Same guard and hide/show pattern as CoTemplateSelectMng, for the report window.
	/// </summary>
	IEnumerator CoReportSelect()
	{
		if(m_bReportSelecting == true)
		{
			yield break;
		}
		
		this.m_Body.Hide();
		m_bReportSelecting = true;

		yield return StartCoroutine(this.CoReportSelectImp());
		
		m_bReportSelecting = false;
		this.m_Body.Show();
	}

	/// <summary>
	/// A picked report leaves for the report scene at once through ToLog. Otherwise a field ID of 0
	/// or more jumps to Map, and a mail user name opens Mail. Only when none of these applies is
	/// the window destroyed and the screen kept.
	/// </summary>
	IEnumerator CoReportSelectImp()
	{
		var window = Instantiate( ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/ReportSelectWindow") ) as GameObject;
		SceneManager.AppendSceneRoot(window);
		window.transform.localPosition = new Vector3(0f, 0f, -3.0f );
		ReportSelectWindowScript script = window.GetComponent<ReportSelectWindowScript>();
		
		while (script.Status == PoleGenericWindowScript.STATUS.WAITING)
		{
			yield return null;
		}
		
		PoleGenericWindowScript.STATUS ret = script.Status;
		if(script.Current != null)
		{
			m_Type = script.type;
			m_Page = script.page;
			m_Report = script.Current;
			ToLog(false);
			yield break;
		}

		// Report context is cleared before any of the jumps below.
		ReportContextScript.Clear();
		if(script.fieldId >= 0)
		{
			int fieldID = script.fieldId;
			AppGlobal.fieldJumpID = fieldID;
			NextScene("Map");
			yield break;
		}
		else if(script.mailUserName != null)
		{
			AppGlobal.SetMailTarget(script.mailUserName);
			NextScene("Mail");
			yield break;
		}
		
		Destroy( window );
		window = null;
		script = null;
	}

	void TapLogAdd()
	{
		StartCoroutine( this.CoReportSelect() );
	}

	/// <summary>
	/// Detaches the report, resetting type, page and report to their initial values.
	/// </summary>
	void TapLogDel()
	{
		m_Type = 0;
		m_Page = 1;
		m_Report = null;
		SetLogButtonState(true);
	}

	void TapLogShow()
	{
		ToLog(true);
	}

	/// <summary>
	/// Stores the attachment in ReportContextScript and the draft in AllianceBBSContextScript, then
	/// switches scenes. Start reads both back on return; bShow is passed along as s_ShowMode.
	/// </summary>
	void ToLog(bool bShow)
	{
		ReportContextScript.Type	= m_Type;
		ReportContextScript.Page	= m_Page;
		ReportContextScript.Current	= m_Report;

		ReportContextScript.SetAllianceMode(true);
		ReportContextScript.SetDestroyFlg(false);
		AllianceBBSContextScript.SetTansitionAddReport();
		AllianceBBSContextScript.s_ShowMode = bShow;

		AllianceBBSContextScript.s_Title	= this.m_Title.Text;
		AllianceBBSContextScript.s_BodyText	= this.m_BodyText;
		AllianceBBSContextScript.s_From = AllianceBBSContextScript.Transition.Writing;

		NextScene("ReportBattle");
	}
}
