//----------------------------------------------------------------------------
// UIê⁄ë±
// ÉäÉXÉÇÅ[Éhè„àÍï“
// ÉtÉåÅ[ÉÄÇ©ÇÁÇÃå¸êF
//----------------------------------------------------------------------------

using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceBBS_ResWindowScript : AllianceWindowBaseScript {

	/// <summary>
	/// Runs the translate and report requests as coroutines that this window waits on.
	/// </summary>
	public ShopNetAccessScript			m_NetAccess ;

	/// <summary>
	/// There is one translate request per board kind. NetAccess calls Init on the matching request
	/// before each send, so the same object is reused.
	/// </summary>
	protected AllianceBBS.CNetBBSTranslateRequest	m_TranslateRequest = new AllianceBBS.CNetBBSTranslateRequest();
    protected AllianceJoinBBS.CNetBBSTranslateRequest	m_TranslateRequest_join = new AllianceJoinBBS.CNetBBSTranslateRequest();
    protected AllianceWorldBBS.CNetBBSTranslateRequest	m_TranslateRequest_world = new AllianceWorldBBS.CNetBBSTranslateRequest();

	public SystemText_Active2Script		m_PlayerName ;
	public SpriteText					m_Number;
	public SpriteText					m_Days;
	public WebText						m_WebText;
	
	[SerializeField]
	protected UIButton					buttonTranslate;

	[SerializeField]
	protected UIButton					buttonReport;
	[SerializeField]
	protected GenericWindow				dialogCheck;
	[SerializeField]
	protected GenericWindow				dialogResult;
    /// <summary>
    /// This report request exists only for the world kind. CoTapImproperReportDecide always sends
    /// it with the world thread and message.
    /// </summary>
    protected AllianceWorldBBS.CNetBBSReportRequest	m_ReportRequest_world = new AllianceWorldBBS.CNetBBSReportRequest();

    // 申請に使用する
    protected int           m_ThreadID;
    /// <summary>
    /// Each Init stores the thread id for its own kind. CoTranslateFlow passes the matching one to
    /// NetAccess.
    /// </summary>
    protected int			m_ThreadID_join ;
    protected int			m_ThreadID_world ;
    protected SIM_AllianceBbsThread.Message m_SimData = null;
    protected SIM_AllianceJoinBbsThread.Message m_SimData_join = null ;
    protected SIM_AllianceWorldBbsThread.Message m_SimData_world = null ;

    public  UIButton                m_LogShow;

	private string TransTimestamp(long time)
	{
		
		return BundleInfo.GetSystemDateTime0( time, BundleInfo.DateStyle.MEDIUM ) ;
	}


    /// <summary>
    /// Passed to HTMLUtility.ReplaceTemplate as its converter. For "abc" it returns
    /// "[#FFD800]abc[#FFFFFF]", switching color before the text and back to white after it.
    /// </summary>
    private string TemplateConverted(string input)
    {
        return "[#FFD800]" + input + "[#FFFFFF]";
    }

    /// <summary>
    /// Unlike the list row, this fills the labels right away. It routes coordinate links in the
    /// body to TapLocation, moves the translate button to its local origin and hides the report
    /// button. The log button shows only when report_id is above zero.
    /// </summary>
    public void Init(
                int threadID,
				SIM_AllianceBbsThread.Message	message,
				dlgtContentItem					dlgtPlayerTap,
				System.Action<int,int>			dlgeLocationTap,
                dlgtContentItem					dlgtLogShowTapped
                )
	{
        m_ThreadID				= threadID;
		m_SimData				= message ;
		m_PlayerTapped 			= dlgtPlayerTap;
		m_LocationTapped		= dlgeLocationTap;
        m_LogShowTapped         = dlgtLogShowTapped;

		m_PlayerName.Text		= message.create_user_name ;
		m_Number.Text			= message.seq.ToString() ;
		m_Days.Text				= TransTimestamp(message.create_tm) ;
		{
			m_WebText.m_dlgtLocationLink = TapLocation;
			// The body first has its coordinates turned into white links. It then goes through
			// template replacement with TemplateConverted.
			m_WebText.Text			= HTMLUtility.ReplaceTemplate(MailMessageText.GenerateLinkOfCoordinates(message.body,"#FFFFFF"), TemplateConverted);
		}

		buttonTranslate.transform.localPosition	= Vector3.zero;
		buttonReport.gameObject.SetActive(false);
		m_LogShow.gameObject.SetActive( m_SimData.report_id > 0 );
	}

    /// <summary>
    /// Same as the default overload, except that it takes no log callback and always hides the log
    /// button.
    /// </summary>
    public void Init(
        int threadID,
		SIM_AllianceJoinBbsThread.Message	message,
		dlgtContentItem_join				dlgtPlayerTap,			
        System.Action<int, int>				dlgeLocationTap)
	{
        m_ThreadID_join         = threadID ;
		m_SimData_join			= message ;
		m_PlayerTapped_join 	= dlgtPlayerTap;
		m_LocationTapped		= dlgeLocationTap;

		m_PlayerName.Text		= message.create_user_name ;
		m_Number.Text			= message.seq.ToString() ;
		m_Days.Text				= TransTimestamp(message.create_tm) ;
		{
			m_WebText.m_dlgtLocationLink = TapLocation;
			m_WebText.Text			= HTMLUtility.ReplaceTemplate(MailMessageText.GenerateLinkOfCoordinates(message.body,"#FFFFFF"), TemplateConverted);
        }
		buttonTranslate.transform.localPosition	= Vector3.zero;
		buttonReport.gameObject.SetActive(false);
		m_LogShow.gameObject.SetActive(false);
	}

    /// <summary>
    /// Leaves the translate and report buttons as the prefab placed them. This is the only kind
    /// whose report flow has a request to send.
    /// </summary>
    public void Init(
        int threadID,
        SIM_AllianceWorldBbsThread.Message message,
        dlgtContentItem_world dlgtPlayerTap,
        System.Action<int, int> dlgeLocationTap)
    {
        m_ThreadID_world	= threadID;
        m_SimData_world		= message ;
        m_PlayerTapped_world = dlgtPlayerTap;
        m_LocationTapped	= dlgeLocationTap;

        m_PlayerName.Text	= message.create_user_name ;
        m_Number.Text		= message.seq.ToString() ;
        m_Days.Text			= TransTimestamp(message.create_tm) ;
        {
            m_WebText.m_dlgtLocationLink = TapLocation;
            m_WebText.Text	= HTMLUtility.ReplaceTemplate(MailMessageText.GenerateLinkOfCoordinates(message.body,"#FFFFFF"), TemplateConverted);
        }
        m_LogShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the message text over 0.2 seconds before sending the tap to the callback for the
    /// current kind.
    /// </summary>
    public void	TapPlayer()
	{
        m_WebText.FadeOut(0.2f);

		AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			if( this.m_PlayerTapped_join != null)
			{
				this.m_PlayerTapped_join( m_SimData_join );
			}
		}
		else
		if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			if( this.m_PlayerTapped_world != null)
			{
				this.m_PlayerTapped_world( m_SimData_world );
			}
		}
		else
		{
			if( this.m_PlayerTapped != null)
			{
				this.m_PlayerTapped( m_SimData );
			}
		}
	}


	/// <summary>
	/// Spawns the language selector 2 units nearer than this window on z, then waits for either
	/// selector callback. A negative answer ends the flow. A positive one runs NetAccess for the
	/// current kind with the chosen source and target languages.
	/// </summary>
	IEnumerator	CoTranslateFlow()
	{
		Object			obj = ResourceManager.Load("Window/LanguageSelector");
		GameObject		winobj	= Object.Instantiate(obj) as GameObject;
		SceneManager.AppendSceneRoot( winobj );
		winobj.transform.position = new Vector3(0.0f, 0.0f, this.transform.position.z - 2.0f ) ;

		bool			dialog_is_end	= false;
		bool			from_is_tap		= false;
		
		int				sel_from		= 0;
		int				sel_to			= 0;
		
		System.Action<int,int>				positiveFunction
			= (int from,int to)
			=>
			{
				//	翻訳
				sel_from		= from;
				sel_to			= to;
				from_is_tap		= true;
				dialog_is_end	= true;
			};
		System.Action<int,int>				negativeFunction
			= (int from,int to)
			=>
			{
				sel_from		= from;
				sel_to			= to;
				from_is_tap		= false;
				dialog_is_end	= true;
			};
		
		
		//	翻訳指示UI表示
		LanguageSelectorScript			dialog		= winobj.GetComponent<LanguageSelectorScript>();
		dialog.OpenWindow( positiveFunction, negativeFunction );
		
		// Each pass yields one frame until one of the callbacks sets dialog_is_end.
		while(dialog_is_end == false){
			yield return 0;
		}
		
		if( from_is_tap == false ) yield break;
		
		AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
		//	通信
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			yield return StartCoroutine(NetAccess( m_ThreadID_join, m_SimData_join.msg_id, sel_from, sel_to ));
		}
		else
		if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			yield return StartCoroutine(NetAccess( m_ThreadID_world, m_SimData_world.msg_idt, sel_from, sel_to ));
		}
		else
		{
			yield return StartCoroutine(NetAccess( m_ThreadID    , m_SimData.msg_idt, sel_from, sel_to ));
		}
		yield break;
	}

	/// <summary>
	/// Set while a translation flow runs, so CoTranslateFlowMng can refuse a second one.
	/// </summary>
	bool						m_bStart = false;
	/// <summary>
	/// Sends the translate request for the current kind and waits for it. On error the shown text
	/// stays unchanged. On success it is replaced by the returned body after template replacement,
	/// without coordinate link generation.
	/// </summary>
	protected IEnumerator		NetAccess( int threadid, int message_id, int from, int to)
	{
		AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			this.m_TranslateRequest_join.Init( threadid, message_id, from,to ) ;
			yield return StartCoroutine(m_NetAccess.Access( m_TranslateRequest_join ));
			if( m_TranslateRequest_join.IsError() )
			{
				yield break;
			}
			//	メッセージウィンドウの更新
			this.m_WebText.Text		= HTMLUtility.ReplaceTemplate(m_TranslateRequest_join.ResponseData.data.body, TemplateConverted);
		}
		else
		if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			this.m_TranslateRequest_world.Init( threadid, message_id, from,to ) ;
			yield return StartCoroutine(m_NetAccess.Access( m_TranslateRequest_world ));
			if( m_TranslateRequest_world.IsError() )
			{
				yield break;
			}
			//	メッセージウィンドウの更新
			this.m_WebText.Text		= HTMLUtility.ReplaceTemplate(m_TranslateRequest_world.ResponseData.data.body, TemplateConverted);
		}
		else
		{
			this.m_TranslateRequest.Init( threadid, message_id, from,to ) ;
			yield return StartCoroutine(m_NetAccess.Access( m_TranslateRequest ));
			if( m_TranslateRequest.IsError() )
			{
				yield break;
			}
			//	メッセージウィンドウの更新
			this.m_WebText.Text		= HTMLUtility.ReplaceTemplate(m_TranslateRequest.ResponseData.data.body, TemplateConverted);
		}
	}
	
	/// <summary>
	/// Registered by each Init as the web text's location-link handler. It fades the text, then
	/// forwards the x and y to m_LocationTapped.
	/// </summary>
	private void TapLocation(int x, int y)
	{
		m_WebText.FadeOut(0.2f);

		// 掲示板
		// ワールドに移動する
		if( m_LocationTapped != null )
			m_LocationTapped( x, y ) ;
	}
	
	public void TapTranslate()
	{
		StartCoroutine(CoTranslateFlowMng());
	}

	/// <summary>
	/// A second tap while a flow runs returns at once. The message text is hidden during the flow
	/// and shown again after it, whether or not a translation happened.
	/// </summary>
	private IEnumerator CoTranslateFlowMng()
	{
		if( m_bStart == true )yield break;
		m_bStart = true;
		//	カバー
		m_WebText.Hide();
		yield return StartCoroutine(CoTranslateFlow());	
		m_WebText.Show();
		m_bStart = false;
	}
	
	/// <summary>
	/// Re-enables both dialog buttons, because the previous confirm disabled them. It then hides
	/// the message text and opens the confirmation dialog.
	/// </summary>
	private void TapImproperReport()
	{
		m_WebText.Hide();
		
		var		OkButton	= dialogCheck.m_OkButton.GetComponent<UIButton>();
		OkButton.controlIsEnabled = true;
		var		CanButton	= dialogCheck.m_CancelButton.GetComponent<UIButton>();
		CanButton.controlIsEnabled = true;
		
		//	1行目の内容はここで指定
		dialogCheck.gameObject.SetActive(true);
		dialogCheck.SetText( MLTable.GetString( ML.SCH_SYSTEMMESSAGE.MSG00274 ) );		//	不適切な内容として運営へ報告しますか？
	}
	
	/// <summary>
	/// Disables both buttons before the request starts, so further taps cannot send a second report
	/// while one is pending.
	/// </summary>
	private void TapImproperReportDecide()
	{
		//	通信
		var		OkButton	= dialogCheck.m_OkButton.GetComponent<UIButton>();
		OkButton.controlIsEnabled = false;
		var		CanButton	= dialogCheck.m_CancelButton.GetComponent<UIButton>();
		CanButton.controlIsEnabled = false;
	
		StartCoroutine(CoTapImproperReportDecide());
	}
	
	/// <summary>
	/// Closes the confirmation once the request finishes. On success the result dialog opens and
	/// the text stays hidden until TapImproperReportCancel closes it. On error the text is shown
	/// again at once.
	/// </summary>
	private IEnumerator CoTapImproperReportDecide()
	{
        m_ReportRequest_world.Init( m_ThreadID_world, m_SimData_world.msg_idt );	
		yield return StartCoroutine(m_NetAccess.Access( m_ReportRequest_world ));	
		
		dialogCheck.gameObject.SetActive(false);	

		if( !m_ReportRequest_world.IsError() )
		{
			//	結果待ちに遷移する
			dialogResult.gameObject.SetActive(true);
			dialogResult.SetText( MLTable.GetString( ML.SCH_SYSTEMMESSAGE.MSG00275 ) ); //	不適切な内容として運営へ報告しました。
		}
		else
		{
			m_WebText.Show();
		}
		yield return null;
	}
	
	/// <summary>
	/// Closes both dialogs, whichever is open, and shows the message text again.
	/// </summary>
	private void TapImproperReportCancel()
	{
		//	カバーを外す
		dialogCheck.gameObject.SetActive(false);
		dialogResult.gameObject.SetActive(false);
		
		m_WebText.Show();
	}

	public delegate void dlgtContentItem(SIM_AllianceBbsThread.Message data);
	public delegate void dlgtContentItem_join(SIM_AllianceJoinBbsThread.Message data);
	public delegate void dlgtContentItem_world(SIM_AllianceWorldBbsThread.Message data);

	public dlgtContentItem				m_PlayerTapped;
	public dlgtContentItem_join			m_PlayerTapped_join;
	public dlgtContentItem_world		m_PlayerTapped_world;
	/// <summary>
	/// A single location callback serves all three kinds, set by whichever Init ran last.
	/// </summary>
	public System.Action<int,int>		m_LocationTapped;
	public dlgtContentItem				m_LogShowTapped;

	/// <summary>
	/// Passes m_SimData whatever the board kind, unlike the list row, which checks the transition
	/// first.
	/// </summary>
	private void TapLogShow()
	{
		if( this.m_LogShowTapped != null)
		{
			this.m_LogShowTapped( m_SimData );
		}
	}

}
