/*
 * Runs the arena duel-list screen for rank, event and free modes. CoStart picks a ModeProcess
 * subclass from the arena mode and loads list data, either from a finished prefetch or from a
 * network request. InitItems then fills the header texts, the scroll list, the extend button and
 * the reload countdown through the ModeProcess virtuals, so SetSIM must run before any of them. A
 * tapped row or the free-mode ID dialog leads through a confirm or error window to a battle
 * request; on success the report is stored in ReportContextScript and the screen moves to
 * AnimationLog. m_StartFlow keeps these flows from overlapping, and Update keeps the countdown and
 * duel buttons in step with the server reload time.
 */
using UnityEngine;
using System.Collections;

/*===========================================================================*/
/*  デュエリストリスト画面 制御 class 定義                                   */
/*===========================================================================*/
[AddComponentMenu("Scripts/Arena/DuelList/Application")]
public class DuelListApplicationScript : MonoBehaviour
{
	/// <summary>
	/// Arena mode, set in CoStart. NextScene hands it to the next scene, FlowDuelExec copies it
	/// into the battle request, and it picks the report type.
	/// </summary>
	protected AppGlobal.ArenaTransition	m_Mode;
	/// <summary>
	/// Null when Create gets an unknown mode or a list load fails. CoStart turns null into a return
	/// to ArenaTop, and CoShowMessageWindowImp shows nothing.
	/// </summary>
	protected ModeProcess				m_ModeProcess;
	/// <summary>
	/// SetExtendButton relabels and rewires this button in InitItems for each mode.
	/// </summary>
	[SerializeField]private CommonButton				m_ExtendMenuButton = null;
	/// <summary>
	/// Holds the free-mode ID input and the generic window built in TapSelectFreeDuel. It is active
	/// only while that dialog is open.
	/// </summary>
	[SerializeField]private GameObject				m_SelectDuelDialog = null;
	[SerializeField]private SystemTextFieldScript		m_SelectDuelInput = null;
	public ArrowSliderScript	m_Slider	= null;
	public UIScrollList			m_ScrollList;
	public GameObject			m_PrefabListItem;
	public SpriteText			m_PageNo;
	public SpriteText			m_RemainText;
	public SpriteText			m_WinMaxText;
	public SpriteText			m_RankText;
	public SpriteText			m_TimeText;
	public SpriteText			m_PrepareText;
	public SpriteText			m_ReadyText;
	public SpriteText			m_TitleRankText;
	public SpriteText			m_TitleGradeText;
	public SystemText_Active2Script	m_Title1;
	public SystemText_Active2Script	m_Title2;
	/// <summary>
	/// Runs the list requests in AccessPage and the battle request in FlowDuelExec as coroutines.
	/// </summary>
	public ShopNetAccessScript	m_NetAccess    ;
	/// <summary>
	/// One request object reused for every battle attempt. Both FlowDuelExec overloads overwrite
	/// all four of its fields before sending, so nothing from a previous attempt carries over.
	/// </summary>
	protected CNetArenaBattle	m_NetBattle = new CNetArenaBattle();
	/// <summary>
	/// After InitItems clamps them, both pages are 1-based, with current between 1 and total.
	/// </summary>
	protected int		m_CurrentPage = 0;
	protected int		m_TotalPage = 0;
	/// <summary>
	/// Last countdown value shown by UpdateListChangeTM. InitItems sets -1 so the first comparison
	/// always counts as a change.
	/// </summary>
	protected long		m_RemainingSeconds = 0;
	/// <summary>
	/// Set while a start-up message window is open, so CoReload cannot open a second one over it.
	/// </summary>
	bool				m_bShowingMessage = false;
	/// <summary>
	/// True while a duel or select-duel flow runs. It blocks further taps and the resume reload in
	/// OnApplicationPause, and every flow clears it when it ends.
	/// </summary>
	bool				m_StartFlow = false;
	//=========================================================================
	//
	public class ModeProcess
	{
		//---------------------------------------------------------------------
		// static instance
		public static ModeProcess Create( AppGlobal.ArenaTransition _mode )
		{
			// Maps each supported mode to its process. Any other mode gives null, which CoStart
			// treats as a failed start.
			if( _mode == AppGlobal.ArenaTransition.Rank ){
				return new RankProcess();
			}
			if( _mode == AppGlobal.ArenaTransition.Event ){
				return new EventProcess();
			}
			if( _mode == AppGlobal.ArenaTransition.Free ){
				return new FreeProcess();
			}
			return null;
		}
		//---------------------------------------------------------------------
		// virtual
		public virtual Shop.INetAccessRequest CreateListRequest( int _page )
		{
			return null;
		}
		public virtual void SetSIM( Shop.INetAccessRequest _request )
		{
		}
		public virtual void SetSIM( )
		{
		}
		public virtual bool IsRegistered()
		{
			return false;
		}
		/// <summary>
		/// Leaves both refs as they are, so InitItems then clamps whatever the fields held before.
		/// </summary>
		public virtual void GetPageNum( ref int _page, ref int _page_max )
		{
		}
		public virtual void GetMyStateString( out string _text1, out string _text2, out string _text3 )
		{
			_text1 = _text2 =  _text3 = string.Empty;
		}
		/// <summary>
		/// A true result means custom titles. InitItems then hides the rank and grade headers and
		/// shows m_Title1 and m_Title2 instead.
		/// </summary>
		public virtual bool GetListTitle( out string _text1, out string _text2 )
		{
			_text1 = _text2 =  string.Empty;
			return false;
		}
		/// <summary>
		/// A negative value means the mode has no reload countdown, and InitItems hides the timer
		/// texts.
		/// </summary>
		public virtual long GetServerTime()
		{
			return -1;
		}
		public virtual long GetReloadTime()
		{
			return -1;
		}
		public virtual int GetMyCP()
		{
			return 0;
		}
		public virtual string GetStartDialogMessage()
		{
			return string.Empty;
		}
		public virtual string GetPlayErrorMessage()
		{
			return string.Empty;
		}
		public virtual string GetPlaySuceessMessage()
		{
			return string.Empty;
		}
		public virtual string GetPlaySuceessMessageCP()
		{
			return string.Empty;
		}
		/// <summary>
		/// By default the button opens the ranking scene. The target is named by string, so
		/// renaming TapRanking breaks the button without a compile error.
		/// </summary>
		public virtual void SetExtendButton( CommonButton _button )
		{
			_button.methodToInvoke = "TapRanking";
			var view		= _button.GetComponentInChildren<SpriteText>();
			view.Text		= MLTable.GetString( 1179 );
		}
		public virtual void CreateList( UIScrollList _scroll_list, GameObject _prefab, System.Action<DuelListItemScript> _delegate_tap )
		{
		}
		/// <summary>
		/// Read only by TapSelectFreeDuel. Modes that do not override it never let the select-by-ID
		/// flow get past the error window.
		/// </summary>
		public virtual bool IsDuelOK()
		{
			return false;
		}
	}
	//---------------------------------------------------------------------
	public enum DUEL_PLAY
	{
		NG,
		NG_REMAIN,	// duel button hidden too
		OK,			// normal
		CP_OK,		// can duel use CP
		MYSELF,
	};
	/// <summary>
	/// Rank mode has a single page and no reload countdown. When free duels run out it offers CP
	/// duels.
	/// </summary>
	public class RankProcess : ModeProcess
	{
		public SIM_ArenaRankList	m_SimData;
		//---------------------------------------------------------------------
		// implements
		public override Shop.INetAccessRequest CreateListRequest( int _page )
		{
			// The rank list has no paging, so the page argument is ignored.
			return new CNetArenaRankList();
		}
		public override void SetSIM( Shop.INetAccessRequest _request )
		{
			var request = (CNetArenaRankList)_request;
			this.m_SimData	= request.Data;
		}
		public override void SetSIM( )
		{
			// CoStart builds this process from CDuelListPrefetch.s_ResultType, so the prefetched
			// result is expected to be this request type; the cast would throw otherwise.
			var request = (CNetArenaRankList)CDuelListPrefetch.s_Result;
			this.m_SimData	= request.Data;
		}
		public override bool IsRegistered()
		{
			return m_SimData.is_regist;
		}
		public override void GetPageNum( ref int _page, ref int _page_max )
		{
			// Fixed at 1 of 1, so the paging taps always resolve to the current page and SetPage
			// sends no request.
			_page = 1;
			_page_max = 1;
		}
		public override void GetMyStateString( out string _text1, out string _text2, out string _text3 )
		{
			_text1 = MLTable.GetString( 2002 ).Replace("[VALUE_01]", m_SimData.remain.ToString() );
			_text2 = MLTable.GetString( 2003 ).Replace("[VALUE_01]", m_SimData.rank );
			_text3 = MLTable.GetString( 2282 ).Replace( "[VALUE]" , m_SimData.point.ToString() );
		}
		public override bool GetListTitle( out string _text1, out string _text2 )
		{
			_text1 = MLTable.GetString( 2284 );
			_text2 = MLTable.GetString( 2283 );
			return false;
		}
		public override int GetMyCP()
		{
			return m_SimData.cp;
		}
		/// <summary>
		/// An interval message takes priority over the entry message. If both are empty,
		/// CoShowMessageWindowImp shows no dialog for a registered player.
		/// </summary>
		public override string GetStartDialogMessage( )
		{
			if( m_SimData.interval_msg != string.Empty )
			{
				return m_SimData.interval_msg;
			}
			return m_SimData.entry_msg;
		}
		public override string GetPlayErrorMessage( )
		{
			return MLTable.GetString( 377 ).Replace("[TIME_01]", m_SimData.recover_tm );
		}
		public override string GetPlaySuceessMessage( )
		{
			var text = MLTable.GetString( 375 );
			text = text.Replace( "[VALUE_01]", m_SimData.remain.ToString() );
			text = text.Replace( "[TIME_01]", m_SimData.recover_tm );
			return text;
		}
		public override string GetPlaySuceessMessageCP( )
		{
			var text = MLTable.GetString( 376 );
			text = text.Replace( "[VALUE_01]", m_SimData.cp_cost.ToString() );
			text = text.Replace( "[TIME_01]", m_SimData.recover_tm );
			return text;
		}
		public override void CreateList( UIScrollList _scroll_list, GameObject _prefab, System.Action<DuelListItemScript> _delegate_tap )
		{
			// With remain 3 every open row is OK. With remain 0 open rows become CP_OK whatever
			// the CP balance, so rank mode never produces NG_REMAIN here.
			var duel_play =  (m_SimData.remain > 0) ? DUEL_PLAY.OK : DUEL_PLAY.CP_OK;
			foreach( var monster in m_SimData.duel_monsters )
			{
				var item = Object.Instantiate( _prefab ) as GameObject;
				item.SetActive( true );
				var itemScript = item.GetComponentInChildren<DuelListItemScript>();
				var duelplay = DUEL_PLAY.NG;
				// Your own row becomes MYSELF, an open opponent gets the shared OK or CP_OK value,
				// and every other state is NG.
				if( monster.is_duel == SIM_ArenaRankMonster.IS_DUEL.MYSELF ){
					duelplay	= DUEL_PLAY.MYSELF;
				}else
				if( monster.is_duel == SIM_ArenaRankMonster.IS_DUEL.OK ){
					duelplay	= duel_play;
				}else
				{
					duelplay	= DUEL_PLAY.NG;
				}
				var _text1	= MLTable.GetString( 2285 ).Replace("[VALUE]", monster.rank_num.ToString() );
				// The Init overload with one more text argument is used only when the server sends
				// a rank message for the row.
				if( monster.rank_msg == string.Empty ){
					itemScript.Init( _delegate_tap, monster, duelplay, SIM_ArenaDuelMonster.BATTLE_RESULT.NONE, _text1, monster.score.ToString() );
				}else{
					itemScript.Init( _delegate_tap, monster, duelplay, SIM_ArenaDuelMonster.BATTLE_RESULT.NONE, _text1, monster.rank_msg, monster.score.ToString() );
				}
				_scroll_list.AddItem( item );
			}
		}
	}
	/// <summary>
	/// Event mode is paged and has a reload countdown. It can show custom titles and columns, and
	/// it falls back to CP duels only while CP remains.
	/// </summary>
	public class EventProcess : ModeProcess
	{
		public SIM_ArenaEventList	m_SimData;
		//---------------------------------------------------------------------
		// implements
		public override Shop.INetAccessRequest CreateListRequest( int _page )
		{
			// The requested page goes to the server unchanged. AccessPage(0) at start-up and
			// InitItems clamps whatever page the reply reports.
			return new CNetArenaEventList() { m_Page = _page };
		}
		public override void SetSIM( Shop.INetAccessRequest _request )
		{
			var request = (CNetArenaEventList)_request;
			this.m_SimData	= request.Data;
		}
		public override void SetSIM( )
		{
			var request = (CNetArenaEventList)CDuelListPrefetch.s_Result;
			this.m_SimData	= request.Data;
		}
		public override bool IsRegistered()
		{
			return m_SimData.is_regist;
		}
		public override void GetPageNum( ref int _page, ref int _page_max )
		{
			_page = m_SimData.page;
			_page_max = m_SimData.page_max;
		}
		public override void GetMyStateString( out string _text1, out string _text2, out string _text3 )
		{
			_text1 = MLTable.GetString( 2002 ).Replace("[VALUE_01]", m_SimData.remain.ToString() );
			_text2 = MLTable.GetString( 2003 ).Replace("[VALUE_01]", m_SimData.rank.ToString() );
			_text3 = MLTable.GetString( 2004 ).Replace("[VALUE_01]", m_SimData.win_max.ToString() );
		}
		public override bool GetListTitle( out string _text1, out string _text2 )
		{
			// Custom events supply their own two column titles. Returning true makes InitItems
			// show those titles in place of the standard rank and grade headers.
			if( m_SimData.is_custom )
			{
				_text1		= m_SimData.title1;
				_text2		= m_SimData.title2;
				return true;
			}
			_text1 = MLTable.GetString( 2005 );
			_text2 = MLTable.GetString( 2006 );
			return false;
		}
		public override long GetServerTime()
		{
			// Guards against being called before SetSIM has stored any data.
			if( m_SimData == null )
			{
				return -1;
			}
			return m_SimData.server_tm;
		}
		public override long GetReloadTime()
		{
			return m_SimData.reload_tm;
		}
		public override int GetMyCP()
		{
			return m_SimData.cp;
		}
		public override string GetPlayErrorMessage( )
		{
			return MLTable.GetString( 377 ).Replace("[TIME_01]", m_SimData.recover_tm );
		}
		public override string GetPlaySuceessMessage( )
		{
			var text = MLTable.GetString( 375 );
			text = text.Replace( "[VALUE_01]", m_SimData.remain.ToString() );
			text = text.Replace( "[TIME_01]", m_SimData.recover_tm );
			return text;
		}
		public override string GetPlaySuceessMessageCP( )
		{
			var text = MLTable.GetString( 376 );
			text = text.Replace( "[VALUE_01]", m_SimData.cp_cost.ToString() );
			text = text.Replace( "[TIME_01]", m_SimData.recover_tm );
			return text;
		}
		public override void CreateList( UIScrollList _scroll_list, GameObject _prefab, System.Action<DuelListItemScript> _delegate_tap )
		{
			// remain 2 gives OK; remain 0 with cp_remain 1 gives CP_OK; both 0 gives NG_REMAIN.
			// The same value applies to every row in the list.
			var duel_play =  (m_SimData.remain > 0) ? DUEL_PLAY.OK : ((m_SimData.cp_remain > 0) ? DUEL_PLAY.CP_OK:DUEL_PLAY.NG_REMAIN);
			foreach( var monster in m_SimData.duel_monsters )
			{
				var item = Object.Instantiate( _prefab ) as GameObject;
				item.SetActive( true );
				var itemScript = item.GetComponentInChildren<DuelListItemScript>();
				// Custom events fill the two row texts from per-row custom fields, and standard
				// events use rank number and rank. The battle result is passed through in both
				// cases.
				if( m_SimData.is_custom )
				{
					itemScript.Init( _delegate_tap, monster, duel_play, monster.result, monster.custom1, monster.custom2 );
				}
				else
				{
					itemScript.Init( _delegate_tap, monster, duel_play, monster.result, monster.rank_num, monster.rank );
				}
				_scroll_list.AddItem( item );
			}
		}
	}
	/// <summary>
	/// Free mode is paged and has a countdown but no CP duels. Its extend button opens the
	/// select-by-ID dialog instead of the ranking.
	/// </summary>
	public class FreeProcess : ModeProcess
	{
		public SIM_ArenaFreeList	m_SimData;
		//---------------------------------------------------------------------
		// implements
		public override Shop.INetAccessRequest CreateListRequest( int _page )
		{
			return new CNetArenaFreeList() { m_Page = _page };
		}
		public override void SetSIM( Shop.INetAccessRequest _request )
		{
			var request = (CNetArenaFreeList)_request;
			this.m_SimData	= request.Data;
		}
		public override void SetSIM( )
		{
			var request = (CNetArenaFreeList)CDuelListPrefetch.s_Result;
			this.m_SimData	= request.Data;
		}
		public override bool IsRegistered()
		{
			return m_SimData.is_regist;
		}
		public override void GetPageNum( ref int _page, ref int _page_max )
		{
			_page = m_SimData.page;
			_page_max = m_SimData.page_max;
		}
		public override void GetMyStateString( out string _text1, out string _text2, out string _text3 )
		{
			_text1 = MLTable.GetString( 2002 ).Replace("[VALUE_01]", m_SimData.remain.ToString() );
			_text2 = MLTable.GetString( 2003 ).Replace("[VALUE_01]", m_SimData.rank );
			_text3 = MLTable.GetString( 2282 ).Replace( "[VALUE]" , m_SimData.score.ToString() );
		}
		public override bool GetListTitle( out string _text1, out string _text2 )
		{
			_text1 = MLTable.GetString( 2286 );
			_text2 = MLTable.GetString( 2283 );
			return false;
		}
		public override long GetServerTime()
		{
			if( m_SimData == null )
			{
				return -1;
			}
			return m_SimData.server_tm;
		}
		public override long GetReloadTime()
		{
			return m_SimData.reload_tm;
		}
		public override string GetPlayErrorMessage( )
		{
			return MLTable.GetString( 377 ).Replace("[TIME_01]", m_SimData.recover_tm );
		}
		public override string GetPlaySuceessMessage( )
		{
			var text = MLTable.GetString( 375 );
			text = text.Replace( "[VALUE_01]", m_SimData.remain.ToString() );
			text = text.Replace( "[TIME_01]", m_SimData.recover_tm );
			return text;
		}
		/// <summary>
		/// The select-duel button stays disabled until the player is registered.
		/// </summary>
		public override void SetExtendButton( CommonButton _button )
		{
			_button.methodToInvoke = "TapSelectFreeDuel";
			var view = _button.GetComponentInChildren<SpriteText>();
			view.Text = MLTable.GetString( 1282 );
			if( ! m_SimData.is_regist ){
				_button.controlIsEnabled = false;
			}
		}
		public override void CreateList( UIScrollList _scroll_list, GameObject _prefab, System.Action<DuelListItemScript> _delegate_tap )
		{
			// Free mode has no CP fallback: with no duels remaining every row is NG_REMAIN, which
			// TapDuel sends to the error window.
			var duel_play =  (m_SimData.remain > 0) ? DUEL_PLAY.OK : DUEL_PLAY.NG_REMAIN;
			foreach( var monster in m_SimData.duel_monsters )
			{
				var item = Object.Instantiate( _prefab ) as GameObject;
				item.SetActive( true );
				var itemScript = item.GetComponentInChildren<DuelListItemScript>();
				itemScript.Init( _delegate_tap, monster, duel_play, SIM_ArenaDuelMonster.BATTLE_RESULT.NONE, monster.rank, monster.score.ToString() );
				_scroll_list.AddItem( item );
			}
		}
		/// <summary>
		/// Lets TapSelectFreeDuel apply the same remain check that CreateList uses for rows.
		/// </summary>
		public override bool IsDuelOK()
		{
			return m_SimData.remain > 0;
		}
	}
	//=========================================================================
	//
	private IEnumerator InitItems()
	{
		m_ModeProcess.GetPageNum( ref m_CurrentPage, ref m_TotalPage );
		m_TotalPage = Mathf.Max( m_TotalPage, 1 );
		m_CurrentPage = Mathf.Min( m_TotalPage, Mathf.Max( m_CurrentPage, 1 ) );
		m_PageNo.Text = string.Format( "{0}/{1}", m_CurrentPage, m_TotalPage );
		string	rest_time;
		string	rank;
		string	record;
		m_ModeProcess.GetMyStateString( out rest_time, out rank, out record );
		m_RemainText.Text	= rest_time;
		m_RankText.Text		= rank;
		m_WinMaxText.Text	= record;
		{
			string	li_text1;
			string	li_text2;
			// The branch shows one header pair and hides the other, so exactly one set of column
			// titles is visible.
			if( m_ModeProcess.GetListTitle( out li_text1, out li_text2 ) )
			{
				m_TitleRankText.gameObject.SetActive( false );
				m_TitleGradeText.gameObject.SetActive( false );
				m_Title1.Text = li_text1;
				m_Title2.Text = li_text2;
			}
			else
			{
				m_TitleRankText.Text = li_text1;
				m_TitleGradeText.Text = li_text2;
				m_Title1.gameObject.SetActive( false );
				m_Title2.gameObject.SetActive( false );
			}
		}
		// Every row is given TapDuel as its tap callback, and the slider is adjusted only after
		// all rows exist.
		m_ModeProcess.CreateList( m_ScrollList, m_PrefabListItem, TapDuel );
		m_Slider.AdjustSlider();
		// 拡張メニュー
		m_ModeProcess.SetExtendButton( m_ExtendMenuButton );
		// Copies the server time into the global clock so the remaining-time math matches the
		// server. It then forces a refresh right away rather than waiting for the next Update.
		if( m_ModeProcess.GetServerTime() >= 0 )
		{
			ServerWebAccessMain.ServerTime = m_ModeProcess.GetServerTime();
			m_RemainingSeconds = -1;
			UpdateListChangeTM();
		}
		else
		{
			// No countdown: the ready text is shown and the prepare and time texts are hidden.
			m_PrepareText.gameObject.SetActive( false );
			m_ReadyText.gameObject.SetActive( ! m_PrepareText.gameObject.activeSelf );
			m_TimeText.gameObject.SetActive( m_PrepareText.gameObject.activeSelf );
		}
		yield break;
	}
	//=========================================================================
	//
	private IEnumerator AccessPrefetchPage()
	{
		m_ScrollList.ClearList( true );
		AppGlobal.UnloadUnusedAssets();
		while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY )
		{
			yield return null;
		}
		m_ModeProcess.SetSIM();
		// The error flag is read before CommonPrefetch.Reset. On error m_ModeProcess is set to
		// null, which CoStart turns into a return to ArenaTop.
		var is_error		= CDuelListPrefetch.s_Result.IsError();
		CommonPrefetch.Reset();
		if( !is_error )
		{
			yield return StartCoroutine( InitItems() );
		}
		else
		{
			m_ModeProcess		= null;
		}
		yield break;
	}
	/// <summary>
	/// Fetches one page for start-up, paging and reload. The old rows are cleared first, so a
	/// failed request leaves an empty list and a null m_ModeProcess.
	/// </summary>
	private IEnumerator AccessPage( int _page )
	{
		m_ScrollList.ClearList( true );
		AppGlobal.UnloadUnusedAssets();
		var access_request		= m_ModeProcess.CreateListRequest( _page );
		yield return StartCoroutine( m_NetAccess.Access( access_request ) );
		if( ! access_request.IsError() )
		{
			m_ModeProcess.SetSIM( access_request );
			yield return StartCoroutine( InitItems() );
		}
		else
		{
			m_ModeProcess		= null;
		}
		yield break;
	}
	//
	private IEnumerator CoShowMessageWindow()
	{
		if( m_bShowingMessage ){
			yield break;
		}
		m_bShowingMessage = true;
		yield return StartCoroutine( CoShowMessageWindowImp() );
		m_bShowingMessage = false;
	}
	private IEnumerator CoShowMessageWindowImp()
	{
		if( m_ModeProcess == null )
		{
			yield break;
		}
		// An unregistered player gets the no-entry window. Choosing OK there goes to the unit edit
		// scene through TapEntry.
		if( ! m_ModeProcess.IsRegistered() )
		{
			var window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListNoEntryWindow") ) as GameObject;
			window.transform.Translate( 0.0f , 0.0f , -1.0f );
			SceneManager.AppendSceneRoot( window );
			var poling = window.GetComponent<PoleGenericWindowScript>();
			while( poling.Status == PoleGenericWindowScript.STATUS.PLING ){
				yield return null;
			}
			var result = poling.Status;
			poling = null;
			Destroy( window );
			if( result == PoleGenericWindowScript.STATUS.OK ){
				TapEntry();
			}
		}
		else
		if( m_ModeProcess.GetStartDialogMessage() != string.Empty )
		{
			var dialog_context	= new ErrorDialog.Context();
			dialog_context.fatal		= false;
			dialog_context.text			= HTMLUtility.ProcessNewLine( m_ModeProcess.GetStartDialogMessage() );
			dialog_context.buttonType	= GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog( dialog_context );
			while( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK ){
				yield return null;
			 }
		}
	}
	/// <summary>
	/// The order matters: back-key handler, BGM, black screen, list load, fade in with input
	/// locked, then the start message. A failed load leaves right after the load step.
	/// </summary>
	private IEnumerator CoStart()
	{
		//
		QuitManager.PushBackDelegate();
		// A fresh back-delegate slot is pushed here, and TapReturn pops it again when leaving.
		QuitManager.RegisterBackDelegate( this.TapReturn );
		//
		BGMManager.Play( BGMManager.RequestID.BGM_010 );
		//
		FadeManager.SetBlack();
		// Prefetched ?
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE )
		{
			m_Mode = CDuelListPrefetch.s_ResultType;
			m_ModeProcess = ModeProcess.Create( m_Mode );
			if( m_ModeProcess != null ){
				yield return StartCoroutine( AccessPrefetchPage() );
			}
		}
		else
		{
			// 初期化
			m_Mode = AppGlobal.GetArenaTransition();
			m_ModeProcess = ModeProcess.Create( m_Mode );
			if( m_ModeProcess != null ){
				yield return StartCoroutine( AccessPage( 0 ) );
			}
		}
		// Unknown mode or failed load: leave for ArenaTop without fading in.
		if( m_ModeProcess == null )
		{
			TapReturn();
			yield break;
		}
		// Input stays locked through the 0.2 s fade, plus another 0.5 s for an unregistered player
		// before the no-entry window appears.
		if( UIManager.instance )
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackIn( 0.2f );
		yield return new WaitForSeconds( 0.2f );
		if( !m_ModeProcess.IsRegistered() ){
			yield return new WaitForSeconds( 0.5f );
		}
		if( UIManager.instance )
		{
			UIManager.instance.UnlockInput();
		}
		yield return StartCoroutine( CoShowMessageWindow() );
		yield break;
	}
	void Start()
	{
		StartCoroutine( CoStart() );
	}
	//=========================================================================
	//
	void SetDuelButtonEnable( bool state ){
		// Walks every row and toggles its duel button. Inactive children are searched too, so a
		// row's script is found even when it is hidden.
		for( var item_count = 0 ; item_count < m_ScrollList.Count ; ++ item_count )
		{
			var item = m_ScrollList.GetItem( item_count );
			var duel_item = item.gameObject.GetComponentsInChildren<DuelListItemScript>(true)[0]; 
			duel_item.SetDuelButtonEnable( state );
		}
	}

	/// <summary>
	/// Called each frame, but it only touches the UI when the whole-second value changes. With a
	/// reload 90 s away, prepare and time show the remaining time and the duel buttons turn off
	/// when the value goes from 0 or less to above 0.
	/// </summary>
	void UpdateListChangeTM()
	{
		if( m_ModeProcess != null && m_ModeProcess.GetServerTime() >= 0 )
		{
			var remain_seconds		= ServerWebAccessMain.GetSecondsRemaining( m_ModeProcess.GetReloadTime() );
			if( m_RemainingSeconds != remain_seconds )
			{
				m_PrepareText.gameObject.SetActive( remain_seconds > 0 );
				m_ReadyText.gameObject.SetActive( ! m_PrepareText.gameObject.activeSelf );
				m_TimeText.gameObject.SetActive( m_PrepareText.gameObject.activeSelf );
				if( m_TimeText.gameObject.activeSelf )
				{
					m_TimeText.Text		= ServerWebAccessMain.GetStringFromSecond( remain_seconds );
				}
				// Buttons change only when the value crosses zero. After InitItems sets -1, a
				// positive first value disables them, and reaching 0 later enables them again.
				if( remain_seconds > 0 && m_RemainingSeconds <= 0 )
				{
					SetDuelButtonEnable( false );
				}
				else if( remain_seconds <= 0 && m_RemainingSeconds > 0 )
				{
					SetDuelButtonEnable( true );
				}
				m_RemainingSeconds = remain_seconds;
			}
		}
	}
	void Update()
	{
		UpdateListChangeTM();
	}
	//=========================================================================
	//
	void TapMenu()
	{
		// Passes the menu tap on to the UICommon component by message, if the object has one.
		var uicommon = this.GetComponent<UICommon>();
		if( uicommon )
		{
			uicommon.SendMessage( "PushOtherButton" );
		}
	}
	/// <summary>
	/// The Tap* handlers are reached by name from buttons; TapEntry is also called after the
	/// no-entry window.
	/// </summary>
	void TapEntry()
	{
		NextScene( "UnitEdit" );
	}
	void TapRanking()
	{
		NextScene( "Ranking" );
	}
	void TapReport()
	{
		NextScene( "Report" );
	}
	void TapUnit( )
	{
        GameObject objWindow = Instantiate( ResourceManager.Load("SIM/Arena/Prefabs/ArenaUnitWindow") ) as GameObject;
        SceneManager.AppendSceneRoot( objWindow );
        ArenaUnitWindowScript window = objWindow.GetComponent<ArenaUnitWindowScript>();
		window.Mode = m_Mode;
	}
	/// <summary>
	/// Undoes the back-delegate push made in CoStart before leaving for the arena top scene.
	/// </summary>
	void TapReturn()
	{
		QuitManager.UnregisterBackDelegate( this.TapReturn );
		QuitManager.PopBackDelegate();
		NextScene( "ArenaTop" );
	}
	//
	protected IEnumerator WaitFadeOut( string next_scene )
	{
		CNetworkPrefetch.instance.Prefetch( next_scene );
		if( UIManager.instance )
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackOut( 0.2f );
		yield return new WaitForSeconds( 0.2f );
		SceneTransitionScript.LoadLevel( next_scene );
	}
	protected void NextScene( string next_scene )
	{
		// Stores the current mode, which CoStart of a later duel-list screen reads back through
		// GetArenaTransition.
		AppGlobal.SetArenaTransition( m_Mode );
		StartCoroutine( WaitFadeOut( next_scene ) );
	}
	//
		private void SetPage( int page )
		{
			if( page != m_CurrentPage )
			{
				StartCoroutine( AccessPage( page ) );
			}
		}
		private void TapNext()
		{
			int page = Mathf.Min( m_CurrentPage + 1, m_TotalPage );
			SetPage( page );
		}
		private void TapBefore()
		{
			int page = Mathf.Max( m_CurrentPage - 1, 1 );
			SetPage( page );
		}
		private void TapFirst()
		{
			SetPage( 1 );
		}
		private void TapLast()
		{
			SetPage( m_TotalPage );
		}
		/// <summary>
		/// Sets m_StartFlow before choosing a flow, and each flow clears it when done. OK goes to
		/// the normal confirm, CP_OK to the CP confirm, and NG, NG_REMAIN and MYSELF all get the
		/// error window.
		/// </summary>
		private void TapDuel( DuelListItemScript script )
		{
			if( m_StartFlow ){
				return;
			}
			m_StartFlow		= true;
			if( script.m_DuelPlay == DUEL_PLAY.OK )
			{
				StartCoroutine( FlowPlay( script ) );
			}
			else if( script.m_DuelPlay == DUEL_PLAY.CP_OK )
			{
				StartCoroutine( FlowCPPlay( script ) );
			}
			else
			{
				StartCoroutine( FlowDisablePlay( script ) );
			}
		}
		/// <summary>
		/// Sets the message on the first GenericWindow under the given window object.
		/// </summary>
		private void SetGenericWindowText( GameObject windowObj, string message ){
			GenericWindow generic		= windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
			generic.m_Text				= message;
		}
		/// <summary>
		/// Shows the mode's play error message, waits until the window leaves its polling state,
		/// then releases the flow guard.
		/// </summary>
		private IEnumerator FlowDisablePlay( DuelListItemScript script )
		{
			var window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListMessageWindow") ) as GameObject;
			window.transform.Translate( 0.0f , 0.0f , -1.0f );
			SceneManager.AppendSceneRoot( window );
			SetGenericWindowText( window, m_ModeProcess.GetPlayErrorMessage() );
			//
			var poling = window.GetComponent<PoleGenericWindowScript>();
			while( poling.Status == PoleGenericWindowScript.STATUS.PLING ){
				yield return null;
			}
			Destroy( window );
			m_StartFlow = false;
			yield break;
		}
		/// <summary>
		/// Same as FlowPlay but with the CP cost message. The first SpriteText in the window gets
		/// the player's CP, and OK sends the battle with the CP flag set.
		/// </summary>
		private IEnumerator FlowCPPlay( DuelListItemScript script )
		{
			var window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListCPConfirmWindow") ) as GameObject;
			window.transform.Translate( 0.0f , 0.0f , -1.0f );
			SceneManager.AppendSceneRoot( window );
			SetGenericWindowText( window, m_ModeProcess.GetPlaySuceessMessageCP() );
			// add CP
			SpriteText CPNumber = window.GetComponentInChildren<SpriteText>();
			CPNumber.Text = m_ModeProcess.GetMyCP().ToString();
			//
			var poling = window.GetComponent<PoleGenericWindowScript>();
			while( poling.Status == PoleGenericWindowScript.STATUS.PLING ){
				yield return null;
			}
			var result = poling.Status;
			poling = null;
			Destroy( window );
			if( result == PoleGenericWindowScript.STATUS.OK )
			{
				yield return StartCoroutine( FlowDuelExec( script , true ) );
			}
			m_StartFlow = false;
			yield break;
		}
		/// <summary>
		/// Confirm window with the remaining-duels message. Only OK starts the battle, and any
		/// other status just closes the window.
		/// </summary>
		private IEnumerator FlowPlay( DuelListItemScript script )
		{
			var window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListConfirmWindow") ) as GameObject;
			window.transform.Translate( 0.0f , 0.0f , -1.0f );
			SceneManager.AppendSceneRoot( window );
			SetGenericWindowText( window, m_ModeProcess.GetPlaySuceessMessage() );
			//
			var poling = window.GetComponent<PoleGenericWindowScript>();
			while( poling.Status == PoleGenericWindowScript.STATUS.PLING ){
				yield return null;
			}
			var result = poling.Status;
			poling = null;
			Destroy( window );
			if( result == PoleGenericWindowScript.STATUS.OK )
			{
				yield return StartCoroutine( FlowDuelExec( script , false ) );
			}
			m_StartFlow = false;
			yield break;
		}
		/// <summary>
		/// Battle against a listed opponent: target user id from the row, no code.
		/// </summary>
		private IEnumerator FlowDuelExec( DuelListItemScript script , bool cp_flag )
		{
			m_NetBattle.m_Transition	= m_Mode;
			m_NetBattle.m_ToUserID		= script.m_Monster.user_id;
			m_NetBattle.m_UserCP		= cp_flag;
			m_NetBattle.m_Code			= string.Empty;
			yield return StartCoroutine( FlowDuelExec() );
		}
		/// <summary>
		/// Battle by entered code from the free select dialog: user id 0, no CP.
		/// </summary>
		private IEnumerator FlowDuelExec( string _code )
		{
			m_NetBattle.m_Transition	= m_Mode;
			m_NetBattle.m_ToUserID		= 0;
			m_NetBattle.m_UserCP		= false;
			m_NetBattle.m_Code			= _code;
			yield return StartCoroutine( FlowDuelExec() );
		}
		//
		private IEnumerator FlowDuelExec()
		{
			yield return StartCoroutine( m_NetAccess.Access( m_NetBattle ) );
			if( ! m_NetBattle.IsError() )
			{
				//
				ReportContextScript.m_Detail	= null ;
				ReportContextScript.Current		= m_NetBattle.Data.report;
				ReportContextScript.Page		= 1 ;
				ReportContextScript.m_Telop		= m_NetBattle.Data.telop;
				// The report type follows the mode. Rank and any other mode use the rank battle
				// type.
				switch( m_Mode )
				{
				case AppGlobal.ArenaTransition.Event:
					ReportContextScript.Type		= (int)ReportContextScript.TYPE.ARENA_EVENT_BATTLE;
					break;
				case AppGlobal.ArenaTransition.Free:
					ReportContextScript.Type		= (int)ReportContextScript.TYPE.ARENA_FREE_BATTLE;
					break;
				case AppGlobal.ArenaTransition.Rank:
				default:
					ReportContextScript.Type		= (int)ReportContextScript.TYPE.ARENA_RANK_BATTLE;
					break;
				}
				NextScene( "AnimationLog" );
			}
			else
			{
				// On failure the screen stays on the list, except when the last server error code
				// equals 57120, which leaves through TapReturn.
				if( ServerWebAccessMain.LatestErrorCode == 57120 )
				{
					TapReturn();
				}
			}
			yield break;
		}
	/// <summary>
	/// Reloads the page already shown, then repeats the start-up message check against the new
	/// data.
	/// </summary>
	private IEnumerator CoReload()
	{
		yield return StartCoroutine( AccessPage( m_CurrentPage ) );
		yield return StartCoroutine( CoShowMessageWindow() );
	}
	/// <summary>
	/// On resume the list is reloaded, unless a duel flow is running, so that the reload cannot
	/// clear rows under an open confirm window.
	/// </summary>
	private void OnApplicationPause( bool pause )
	{
		if( m_StartFlow ){
			return;
		}
		if( ! pause ){
			StartCoroutine( CoReload() );
		}
	}
		// 選択デュエル
		//---------------------------------------------------------------
		// free only
		private IEnumerator FlowDisableSelectFree()
		{
			var window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListMessageWindow") ) as GameObject;
			window.transform.Translate( 0.0f , 0.0f , -1.0f );
			SceneManager.AppendSceneRoot( window );
			SetGenericWindowText( window, m_ModeProcess.GetPlayErrorMessage() );
			//
			var poling = window.GetComponent<PoleGenericWindowScript>();
			while( poling.Status == PoleGenericWindowScript.STATUS.PLING ){
				yield return null;
			}
			Destroy( window );
			m_StartFlow = false;
			yield break;
		}
		/// <summary>
		/// Opens the duel-by-ID dialog. A generic OK/Cancel window is tied to the dialog's
		/// collider, and both buttons call back into this script by method name.
		/// </summary>
		private void TapSelectFreeDuel()
		{
			if( m_StartFlow ){
				return;
			}
			m_StartFlow		= true;
			// ok / can duel use cp
			var duel_play	= m_ModeProcess.IsDuelOK()?DUEL_PLAY.OK:DUEL_PLAY.NG_REMAIN;
			if( duel_play == DUEL_PLAY.NG_REMAIN )
			{
				StartCoroutine( FlowDisableSelectFree() );
				return;
			}
			//
			m_SelectDuelDialog.SetActive( true );
			m_SelectDuelInput.Text = string.Empty ;
			//---
			var genericWindow		= GenericWindow.LoadPrefab();
			genericWindow.m_IsCloseButton = false;
			genericWindow.m_IsBgPlate	= true ;
			genericWindow.m_ButtonType	= GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
			genericWindow.m_Text		= string.Empty;
			genericWindow.LinkBoxCollider( m_SelectDuelDialog.GetComponent<BoxCollider2D>() , 1.0f );
			var   ok_but				= genericWindow.m_OkButton.GetComponent<UIButton>();
			ok_but.scriptWithMethodToInvoke	= this ;
			ok_but.methodToInvoke			= "TrySelectFreeDuel" ;
			// OK starts disabled; InputedSelectDuelID enables it once the input is not empty.
			ok_but.controlIsEnabled			= false ;
			var   cancel_but				= genericWindow.m_CancelButton.GetComponent<UIButton>();
			cancel_but.scriptWithMethodToInvoke = this ;
			cancel_but.methodToInvoke			= "CloseSelectFreeDuel" ;
		}
		// ok / cancel
		private void CloseSelectFreeDuel()
		{
			var target = m_SelectDuelDialog.GetComponentInChildren<GenericWindow>();
			target.transform.parent				= null ;
			Destroy( target.gameObject ) ;
			m_SelectDuelDialog.SetActive( false );
			m_StartFlow		= false;
		}
		// change input
		void InputedSelectDuelID()
		{
			var target = m_SelectDuelDialog.GetComponentInChildren<GenericWindow>();
			UIButton		ok_but = target.m_OkButton.GetComponent<UIButton>();
			ok_but.controlIsEnabled			= m_SelectDuelInput.Text != string.Empty ;
		}
		// tap ok button
		private void TrySelectFreeDuel()
		{
			CloseSelectFreeDuel();
			m_StartFlow		= true;
			StartCoroutine( CoTrySelectFreeDuel() );
		}
		/// <summary>
		/// Reads the input after the dialog is closed: only the generic window was destroyed and
		/// the dialog deactivated, so the text field still holds the ID.
		/// </summary>
		private IEnumerator CoTrySelectFreeDuel()
		{
			yield return StartCoroutine( FlowDuelExec( m_SelectDuelInput.Text ) );
			m_StartFlow		= false;
		}
}
