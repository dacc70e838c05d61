/*
 * Lets the user write a new thread on one of three boards, picked by the stored BBS transition
 * type. The thread has a 64-byte title and a body edited through a keyboard window, and the
 * template and coordinate pickers can add text to the body. m_BodyText holds the raw body, and
 * ShowText renders a formatted copy into m_Body. Update shows the body again whenever no overlay
 * flag is set, so each overlay sets its flag when it hides the body and clears it on close. For
 * the alliance board, a battle report can be attached. ToLog and Start carry the draft and report
 * through static contexts across the trip to the report screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MagicaEnum;
using MailParser;
using MailUpdater;
using AllianceBBS;

[AddComponentMenu("")]
public class AllianceBBS_NewAppScript : AllianceAppBaseScript 
{
	/// <summary>
	/// Chooses which of the three request objects CoNewThread sends. The log buttons appear only
	/// when this is AllianceBBS.
	/// </summary>
	AppGlobal.BBSTransition m_bbs_type;

	/// <summary>テキストフィールド</summary>
	public SystemTextFieldScript m_Title;
	/// <summary>
	/// Raw body text that is sent and saved across scene changes; m_Body only shows the copy
	/// formatted by ShowText.
	/// </summary>
	public string m_BodyText;
	public WebText m_Body;
	

	/// <summary>キーボードウィンドウのプレハブ</summary>
	public SimpleKeyboard m_Keyboard;

	/// <summary>キーボードウィンドウ開閉フラグ</summary>
	protected bool m_Opened;
	
	/// <summary>
	/// True while the coordinate selector is open, which keeps Update from showing the body over
	/// it.
	/// </summary>
	protected bool m_MapPoint = false;
	
	public UIButton m_BtnLogAdd;		// [Log追加]ボタン
	public UIButton m_BtnLogDel;		// [Log削除]ボタン
	public UIButton m_BtnLogShow;		// [Log表示]ボタン
	
	/// <summary>
	/// m_Type, m_Page and m_Report describe the attached report; a null m_Report means none is
	/// attached.
	/// </summary>
	private int m_Type;
	private SIM_ReportList.SIM_Report m_Report;
	
	/// <summary>
	/// Set by the request error handler and cleared once the request finishes, so the body stays
	/// hidden behind the error dialog.
	/// </summary>
	private bool m_bInError = false;
	
	// 定型文表示フラグ
	protected bool m_bTemplateSelecting = false;
	
	// レポート表示フラグ
	protected bool m_bReportSelecting = false;

	protected AllianceBBS.CNetBBSNewThreadRequest m_NewThreadRequest = new AllianceBBS.CNetBBSNewThreadRequest();
	protected AllianceJoinBBS.CNetBBSNewThreadRequest m_NewThreadRequest_Join = new AllianceJoinBBS.CNetBBSNewThreadRequest();
	protected AllianceWorldBBS.CNetBBSNewThreadRequest m_NewThreadRequest_World = new AllianceWorldBBS.CNetBBSNewThreadRequest();

	private int m_Page = 1;

	/// <summary>
	/// true shows only Add, for when no report is attached; false shows Delete and Show instead.
	/// </summary>
	private void SetLogButtonState(bool addEnable)
	{
		m_BtnLogAdd.gameObject.SetActive(addEnable);
		m_BtnLogDel.gameObject.SetActive(!addEnable);
		m_BtnLogShow.gameObject.SetActive(!addEnable);
	}
	
	// Delegate destroyed
	void OnDestroy()
	{
		// Undoes Start in reverse order: Start pushes and then registers, so this unregisters and
		// then pops.
		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();

		ReportContextScript.OnSceneChange();
	}

	public override void Start()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);

		// Set on each entry; ToLog sets it to false just before leaving for the report screen.
		ReportContextScript.SetDestroyFlg(true);

		m_bbs_type = AppGlobal.GetBBSTransition(false);
		// When this returns true, the title and body that ToLog stored are restored below.
		bool bRet = AllianceBBSContextScript.RecvTansitionAddReport();
		if(m_bbs_type == AppGlobal.BBSTransition.AllianceBBS)
		{
			if(bRet == true)
			{
				m_Title.Text = AllianceBBSContextScript.s_Title;
				m_BodyText = AllianceBBSContextScript.s_BodyText;
				ShowText(m_BodyText);
				// If s_RetAdd is true, the report chosen on the report screen is taken and the
				// context is cleared. Otherwise the Add button is shown and the report selector
				// opens again.
				if(AllianceBBSContextScript.s_RetAdd == true)
				{
					m_Type = ReportContextScript.Type;
					m_Page = ReportContextScript.Page;
					m_Report = ReportContextScript.Current;
					ReportContextScript.Clear();
					
					SetLogButtonState(false);
				}
				else
				{
					SetLogButtonState(true);
					StartCoroutine(CoReportSelect());
				}
			}
			else
			{
				SetLogButtonState(true);
			}
		}
		else
		{
			// Reports can only be attached on the alliance board, so all three log buttons are
			// hidden here.
			m_BtnLogAdd.gameObject.SetActive(false);
			m_BtnLogDel.gameObject.SetActive(false);
			m_BtnLogShow.gameObject.SetActive(false);
		}
		base.Start();
	}

	private void TapReturn()
	{
		NextScene( "AllianceBBS_TOP" );
	}

	/// <summary>
	///   UI から返されたテキストを 64 バイト以下に収まるように処理する。
	/// </summary>
	string ProcessComment(string inputcomment)
	{
		// 64バイト以下になるまでを取り出す
		int byte_count = 0;
		char[] src_array = inputcomment.ToCharArray();
		int i;
		// A wide character counts 2 and any other character counts 1, and the loop stops before
		// the first character that would pass 64. For example, 63 half-width characters followed
		// by a wide one give 63+2=65, so only 63 characters are kept.
		for( i = 0; i < src_array.Length; ++ i)
		{
			int byte_c = byte_count;
			if(EasternAsianWidth.IsWide(src_array[i]))
			{
				byte_c += 2;	// 全角
			}
			else
			{
				byte_c ++;		// 半角
			}
			if(byte_c > 64)
			{
				break;
			}
			byte_count = byte_c;
		}

		// i is the number of characters that fit, or the whole length if the loop ran to the end.
		string result = new string(src_array, 0, i);
		return result;
	}

	private void EZValueChangedDelegate()
	{
		// Runs on every change, so the title can never be longer than the limit.
		m_Title.Text = ProcessComment(m_Title.Text);
	}

	protected override IEnumerator WaitFadeOut( string next_scene )
	{
		if ( m_Body != null )
		{
			 m_Body.FadeOut( 0.2f );
		}
		return base.WaitFadeOut( next_scene );
	}

	private void OnErrorDialog()
	{
		m_bInError = true;
		m_Body.Hide();
	}

	IEnumerator CoNewThread()
	{
		// -1 is sent when no report is attached.
		int report_id = -1;
		if(m_Report != null)
		{
			report_id = m_Report.report_id;
		}
		if(m_bbs_type == AppGlobal.BBSTransition.AllianceBBS)
		{
			// Only the alliance board request takes a report id.
			m_NewThreadRequest.Init( m_Title.Text, m_BodyText, report_id);
			m_NewThreadRequest.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine( m_NetAccess.Access( m_NewThreadRequest ) );
			// Cleared whether or not the request failed, so Update can show the body again. On
			// error the screen stays open with the draft intact.
			m_bInError = false;
			if(m_NewThreadRequest.IsError())
			{
				yield break;
			}
		}
		else if(m_bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			m_NewThreadRequest_Join.Init( m_Title.Text, m_BodyText);
			m_NewThreadRequest_Join.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine( m_NetAccess.Access( m_NewThreadRequest_Join ) );
			m_bInError = false;
			if(m_NewThreadRequest_Join.IsError())
			{
				yield break;
			}
		}
		else if(m_bbs_type == AppGlobal.BBSTransition.WorldBBS)
		{
			m_NewThreadRequest_World.Init( m_Title.Text, m_BodyText);
			m_NewThreadRequest_World.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine( m_NetAccess.Access( m_NewThreadRequest_World ) );
			m_bInError = false;
			if(m_NewThreadRequest_World.IsError())
			{
				yield break;
			}
		}
		// Reached after a successful post, or straight away when the board type matches none of
		// the three branches.
		TapReturn();
	}

	private void TapSubmit()
	{
		StartCoroutine( CoNewThread() );
	}

	private void TapWrite()
	{
		// Stops a second open while Update is still polling the keyboard.
		if ( m_Opened )
		{
			return;
		}

		m_Opened = true;

		m_Keyboard.SetDefaultText( m_BodyText );
		m_Keyboard.Open( true );		
	}

	private void Update()
	{
		// Shows the body again each frame unless the menu or an overlay is open, or an error is
		// being shown.
		if ( m_OuterUI == null && (!m_bInError) && (!m_MapPoint) && (!m_bTemplateSelecting) && (!m_bReportSelecting) && (!m_Body.IsShow()))
		{
			m_Body.Show();
		}

		if ( m_Opened )
		{
			string txt = m_Keyboard.GetText();
			// Cut to 500 characters every frame, but the text is only stored once the keyboard is
			// done or no longer active.
			txt = txt.Substring( 0, Math.Min( txt.Length, 500 ) );
			if ( m_Keyboard.IsDone() || !m_Keyboard.IsActive() )
			{
				m_BodyText = txt;
				// The keyboard text replaces the whole body.
				m_BodyText = HTMLUtility.LineFeedTemplate(m_BodyText);
				this.ShowText(m_BodyText);

				m_Keyboard.Close();
				m_Opened = false;
			}
		}
	}
	
	public override void TapMenu()
	{
		// The menu is already open.
		if (m_OuterUI != null)
		{
			return;
		}
		
		UICommon ui_common = GetComponent<UICommon>();
		if(ui_common)
		{
			ui_common.PushOtherButton();
		}
		// The menu object is found by name after PushOtherButton runs; if it is not found, the
		// body stays visible.
		m_OuterUI = GameObject.Find( "OtherFolder(Clone)" );
		if (m_OuterUI == null)
		{
			return;
		}
		m_Body.Hide();	// 即非表示
	}
	
	private void TapMapPoint()
	{
		// Runs with the bookmark data that MailBookmarkList fetched, and builds the coordinate
		// selector from it.
		Action<Dictionary<string, object>> callBack = dict => {
			// 座標一覧ダイアログを表示
			MailParser.BookmarkList info = new MailParser.BookmarkList( dict );

			// 座標ダイアログを表示する
			UnityEngine.Object obj = ResourceManager.Load("Window/MapPointSelector");
			GameObject mapPointSelectorWindow = UnityEngine.Object.Instantiate( obj ) as GameObject;
			SceneManager.AppendSceneRoot(mapPointSelectorWindow);
			Vector3 pos = new Vector3( 0.0f,0.0f,-4.0f);
			mapPointSelectorWindow.transform.localPosition = pos;

			MapPointSelectorScript script = mapPointSelectorWindow.GetComponent<MapPointSelectorScript>();
			// 座標入力ダイアログが選択されたら呼ばれるコールバック
			Action<string> poleCallback = (string coordinate) => {
				// The chosen coordinate is added to the end of the body.
				m_BodyText = m_BodyText+coordinate;
				m_BodyText = HTMLUtility.LineFeedTemplate(m_BodyText);
				
				ShowText( m_BodyText );
				m_Body.Show();
				
				m_MapPoint = false;
			};
			// 座標ダイアログがキャンセルが選択されたら呼ばれるコールバック
			Action cancelCallBack = () => {
				m_Body.Show();
				m_MapPoint = false;
			};
			
			m_Body.Hide();
			// The flag is set together with the hide, so Update does not show the body again while
			// the selector is open.
			m_MapPoint = true;
			script.OpenWindow(info, poleCallback, cancelCallBack);
		};

		Action<Dictionary<string, object>> errCallBack = dict => {
		};
		ServerWebRequest.ErrorDelegate errHogeHoge = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
		};

		// The request delivers its result only through the callbacks above. Both error callbacks
		// are empty, so on failure no selector opens and m_MapPoint stays false.
		new MailUpdater.MailBookmarkList( errHogeHoge, callBack, errCallBack);
	}
	
	private void TapTemplate()
	{
		StartCoroutine(CoTemplateSelectMng());
	}
	
	private IEnumerator CoTemplateSelectMng()
	{
		// Stops a second template window from opening.
		if(m_bTemplateSelecting == true)
		{
			yield break;
		}
		
		// 表示も消す
		m_Body.Hide();
		
		m_bTemplateSelecting = true;
		yield return StartCoroutine(CoTemplateSelect());
		m_bTemplateSelecting = false;
		
		// 表示をON
		m_Body.Show();
	}
	
	private IEnumerator CoTemplateSelect()
	{
		// ウィンドウ作り
		GameObject window = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/AllianceBBSTemplateWindow")) as GameObject;
		SceneManager.AppendSceneRoot(window);
		window.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);
		
		AllianceBBSTemplateWindowScript script = window.GetComponent<AllianceBBSTemplateWindowScript>();
		
		// 初期化
		script.SetInitData(AppGlobal.BBSTemplate);
		
		// ユーザ操作待ち
		while(script.Status == PoleGenericWindowScript.STATUS.BUSY)
		{
			// Polls each frame until the window leaves BUSY.
			yield return null;
		}
		
		PoleGenericWindowScript.STATUS ret = script.Status;
		AllianceBBSTemplateItemScript item_script = script.Selected;

		// ウィンドウ終了	
		Destroy(window);
		window = null;
		script = null;
		
		// データ入力
		if(ret != PoleGenericWindowScript.STATUS.OK || item_script == null)
		{
			// If the window is cancelled or nothing is chosen, the body is left as it was.
			yield break;
		}
		
		// 値を返す
		m_BodyText += item_script.m_Template.replace;
		// The template's replace token is added as it is; ShowText swaps it for the coloured msg
		// only on screen.
		m_BodyText = HTMLUtility.LineFeedTemplate(m_BodyText);
		ShowText(m_BodyText);
	}

	private void ShowText( string text )
	{
		if (AppGlobal.BBSTemplate != null)
		{
			for (int i = 0; i < AppGlobal.BBSTemplate.Length; ++i)
			{
				// Each token is swapped for its msg inside colour tags. This changes only the
				// displayed text, and m_BodyText keeps the tokens.
				text = text.Replace( AppGlobal.BBSTemplate[i].replace, "[#FFD800]"+AppGlobal.BBSTemplate[i].msg + "[#FFFFFF]" );
			}
		}
		// HTML special characters are processed first, then coordinates are turned into white
		// links.
		text = MailMessageText.GenerateLinkOfCoordinates( HTMLUtility.ProcessHTMLSPCharacter( text) , "#FFFFFF");
		m_Body.Text = text;
	}


	protected override IEnumerator InitItems()
	{
		if ( m_Title != null )
		{
			// Hooks the title truncation to every value change.
			m_Title.SetValueChangedDelegate( EZValueChangedDelegate );
		}
		if ( m_Body != null )
		{
			m_Body.FadeIn( 0.2f );
		}
		yield return null;
	}
	
	/// <summary>
	/// 選択ウィンドウ
	/// </summary>
	private IEnumerator CoReportSelect()
	{
		// 選択ウィンドウが複数表示されないようにチェック
		if(m_bReportSelecting == true)
		{
			// Stops a second report window from opening.
			yield break;
		}
		
		// 表示も消す
		m_Body.Hide();
		
		// 実行
		m_bReportSelecting = true;
		yield return StartCoroutine(CoReportSelectImp());
		m_bReportSelecting = false;
		
		// 表示をON
		m_Body.Show();
	}
	
	/// <summary>
	/// 選択ウィンドウ実装
	/// </summary>
	private IEnumerator CoReportSelectImp()
	{
		// ウィンドウ作り
		GameObject window = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/ReportSelectWindow")) as GameObject;
		SceneManager.AppendSceneRoot(window);
		window.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);
		
		ReportSelectWindowScript script = window.GetComponent<ReportSelectWindowScript>();
		
		// ユーザ操作待ち
		while(script.Status == PoleGenericWindowScript.STATUS.BUSY)
		{
			yield return null;
		}
		
		PoleGenericWindowScript.STATUS ret = script.Status;
		// 値を返す
		if(script.Current != null)
		{
			// 変更がかかるのでローカルにコピー
			m_Type = script.type;
			// The selection is copied, then ToLog(false) leaves for the report screen, which
			// returns here through Start.
			m_Page = script.page;
			m_Report = script.Current;
			this.ToLog(false);
			yield break;
		}
		else
		{
			// 中断ならデータを消す
			ReportContextScript.Clear();
			// With no report chosen, a field id of 0 or more jumps to the map. Failing that, a
			// mail user name opens mail; otherwise the window is closed and the screen stays.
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
		}
		

		
		// ウィンドウ終了	
		Destroy(window);
		window = null;
		script = null;
		
	}

	private void TapLogAdd()
	{
		StartCoroutine( CoReportSelect());
	}

	private void TapLogDel()
	{
		// Resets to the defaults used when no report is attached.
		m_Type = 0;
		m_Page = 1;
		m_Report = null;
		SetLogButtonState(true);
	}

	private void TapLogShow()
	{
		this.ToLog(true);
	}

	private void ToLog(bool bShow)
	{
		// Saves the report state and the draft in static contexts so Start can restore them on
		// return. bShow is true from the Show button and false after a new report is chosen.
		ReportContextScript.Type = m_Type;
		ReportContextScript.Page = m_Page;
		ReportContextScript.Current = m_Report;
		ReportContextScript.SetAllianceMode(true);
		ReportContextScript.SetDestroyFlg(false);
		AllianceBBSContextScript.SetTansitionAddReport();
		AllianceBBSContextScript.s_ShowMode = bShow;
		AllianceBBSContextScript.s_Title = m_Title.Text;
		AllianceBBSContextScript.s_BodyText = m_BodyText;
		AllianceBBSContextScript.s_From = AllianceBBSContextScript.Transition.New;
		NextScene("ReportBattle");
	}
}
