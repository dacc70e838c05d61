/*
 * Shows one bulletin-board message as a list row, for any of three message kinds. One of the three
 * Init overloads must run before Unity calls Start. It stores the message and the tap callbacks
 * for that kind. Start and every Tap method then read AppGlobal.GetBBSTransition(false) to choose
 * which stored message and callback set to use, so the transition must match the overload that was
 * called. Start fills the poster name, sequence number, date and a body preview cut to the
 * thumbnail's height. It also shows or hides the delete and log buttons from the message's flags.
 */
using UnityEngine;
using System;

//-----------------------------------------
// UIŒÅ—L
// •\ŽžŽü‚è
// ThreadŒü‚¯
//-----------------------------------------
[AddComponentMenu("")]
public class AllianceBBS_ContentItemScript : MonoBehaviour {

	/// <summary>
	/// Labels are linked in the Inspector and filled by Start. Only the join-board branch writes
	/// m_AllianceName.
	/// </summary>
	public SystemText_Active2Script	m_PlayerName ;
	public SystemText_Active2Script	m_AllianceName;
	public SpriteText				m_Number;
	public SpriteText				m_Days;
	public SystemText_Active2Script	m_Thumbnail;

	public UIButton					m_DetailButton;
	/// <summary>
	/// Start enables this button when del_enable_flg is nonzero. Otherwise it deactivates the
	/// button's GameObject.
	/// </summary>
	public UIButton					m_DeleteButton;
    /// <summary>
    /// On the join board, Start disables this button whenever alliance_enable_flg is not 1.
    /// </summary>
    public CommonButton				m_AllianceButton;

    /// <summary>
    /// Start null-checks this button. It stays visible only on the default board and only when
    /// report_id is above zero.
    /// </summary>
    public UIButton                 m_LogShow;
    

    /// <summary>
    /// Stores the message and callbacks without touching any label. Start reads them later, so this
    /// must run before Start for the row to show this message.
    /// </summary>
    public void				Init( 
				SIM_AllianceBbsThread.Message		message,
				dlgtContentItem		dlgtPlayerTap,
				dlgtContentItem		dlgtDeleteTap,
				dlgtContentItem		dlgtDetailTap,
                dlgtContentItem     dlgtLogShowTap
				)
	{
		m_SimData 				= message;
		m_PlayerTapped 			= dlgtPlayerTap;
		m_DeleteTapped 			= dlgtDeleteTap;
		m_DetailTapped			= dlgtDetailTap;
        m_LogShowTapped         = dlgtLogShowTap;


		
	}

	/// <summary>
	/// Start and the Tap methods read only the field that matches the current transition, so the
	/// matching Init must have set that field.
	/// </summary>
	public SIM_AllianceBbsThread.Message	m_SimData = null ;
	public SIM_AllianceJoinBbsThread.Message	m_SimData_join = null ;
	public SIM_AllianceWorldBbsThread.Message	m_SimData_world = null ;

	/// <summary>
	/// Each callback receives the stored message of its kind, so the handler knows which row was
	/// tapped.
	/// </summary>
	public delegate void dlgtContentItem( SIM_AllianceBbsThread.Message data ) ;
	public dlgtContentItem			m_PlayerTapped ;
	public dlgtContentItem			m_DeleteTapped ;
	public dlgtContentItem			m_DetailTapped ;
	public dlgtContentItem 			m_LogShowTapped;

	public delegate void dlgtContentItem_join( SIM_AllianceJoinBbsThread.Message data ) ;
	public dlgtContentItem_join		m_PlayerTapped_join ;
	public dlgtContentItem_join		m_DeleteTapped_join ;
	public dlgtContentItem_join		m_DetailTapped_join ;
	public dlgtContentItem_join		m_AllianceTapped_join ;


	public delegate void dlgtContentItem_world( SIM_AllianceWorldBbsThread.Message data ) ;
	public dlgtContentItem_world	m_PlayerTapped_world ;
	public dlgtContentItem_world	m_DeleteTapped_world ;
	public dlgtContentItem_world	m_DetailTapped_world ;

	/// <summary>
	/// This is the only overload that takes an alliance callback, and TapAlliance acts only on this
	/// kind.
	/// </summary>
	public void				Init( 
				SIM_AllianceJoinBbsThread.Message	message,
				dlgtContentItem_join		dlgtPlayerTap,
				dlgtContentItem_join		dlgtDeleteTap,
				dlgtContentItem_join		dlgtDetailTap,
				dlgtContentItem_join		dlgtAllianceTap
				)
	{
		m_SimData_join			= message ;
		m_PlayerTapped_join 	= dlgtPlayerTap;
		m_DeleteTapped_join 	= dlgtDeleteTap;
		m_DetailTapped_join 	= dlgtDetailTap;
		m_AllianceTapped_join 	= dlgtAllianceTap;
    }

	/// <summary>
	/// The world kind has no alliance or log callback, so TapAlliance and TapLogShow do nothing for
	/// it.
	/// </summary>
	public void				Init( 
				SIM_AllianceWorldBbsThread.Message	message,
				dlgtContentItem_world		dlgtPlayerTap,
				dlgtContentItem_world		dlgtDeleteTap,
				dlgtContentItem_world		dlgtDetailTap
				)
	{
        m_SimData_world			= message ;
		m_PlayerTapped_world 	= dlgtPlayerTap;
		m_DeleteTapped_world 	= dlgtDeleteTap;
		m_DetailTapped_world 	= dlgtDetailTap;
	}

	// Use this for initialization
	void Start () {
		{
			AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
			if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
			{
				// ‚Å‚·
				if( m_LogShow )
				{
					m_LogShow.gameObject.SetActive(false);
				}
				{
					this.m_PlayerName.Text		= m_SimData_join.create_user_name ;
					// Only the exact value 1 shows the alliance name. Any other value shows "-"
					// and disables the alliance button, so the name cannot be tapped.
					if( m_SimData_join.alliance_enable_flg == 1 )
					{
						this.m_AllianceName.Text	= m_SimData_join.create_alliance_name ;
					}
					else
					{
						this.m_AllianceName.Text	= "-";
						m_AllianceButton.controlIsEnabled	= false ;
					}
				}
				this.m_Number.Text			= m_SimData_join.seq.ToString() ;
				this.m_Days.Text			= TransTimestamp(m_SimData_join.create_tm) ;
				{
					// If no SimpleSpriteSystemFont sits under the thumbnail's manager, the preview
					// keeps whatever text the prefab already had.
					SimpleSpriteSystemFont	sysfont	= this.m_Thumbnail.Manager.GetComponentInChildren<SimpleSpriteSystemFont>() ;
					if( sysfont != null )
					{
						// The body goes through newline handling, HTML special-character restoring
						// and template replacement before it is measured. This way the clipped
						// text is the same text that is displayed.
						string				thumbnail = HTMLUtility.ProcessNewLine(m_SimData_join.body) ;
						thumbnail	= HTMLUtility.RestoreHTMLSPCharacter(thumbnail) ;
						thumbnail	= HTMLUtility.ReplaceTemplate(thumbnail, null) ;

						// The Rect is used only as a width/height pair: x holds the width and y
						// the height. ClipInRegion reads them that way.
						Rect 				rect = new Rect() ;
						rect.x = this.m_Thumbnail.Manager.RectWidth ;
						rect.y = this.m_Thumbnail.Manager.RectHeight ;

						this.m_Thumbnail.Text 		= ClipInRegion( thumbnail, sysfont, sysfont.m_FontSize, rect ) ;
					}
				}

				if( m_SimData_join.del_enable_flg != 0 )
				{
					// ‰Â‚ÌÝ’èŽž
					m_DeleteButton.controlIsEnabled	= true ;
				}
				else
				{
					// •s‰Â‚ÌÝ’èŽž‚Í”ñ•\Ž¦
					m_DeleteButton.gameObject.SetActive(false);
				}
			}
			else
			if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
			{
				if( m_LogShow )
				{
					m_LogShow.gameObject.SetActive(false);
				}
				this.m_PlayerName.Text		= m_SimData_world.create_user_name ;
				this.m_Number.Text			= m_SimData_world.seq.ToString() ;
				this.m_Days.Text			= TransTimestamp(m_SimData_world.create_tm) ;

				{
					SimpleSpriteSystemFont	sysfont	= this.m_Thumbnail.Manager.GetComponentInChildren<SimpleSpriteSystemFont>() ;
					if( sysfont != null )
					{
						string				thumbnail = HTMLUtility.ProcessNewLine(m_SimData_world.body) ;
						thumbnail	= HTMLUtility.RestoreHTMLSPCharacter(thumbnail) ;
						thumbnail	= HTMLUtility.ReplaceTemplate(thumbnail, null) ;

						Rect 				rect = new Rect() ;
						rect.x = this.m_Thumbnail.Manager.RectWidth ;
						rect.y = this.m_Thumbnail.Manager.RectHeight ;

						this.m_Thumbnail.Text 		= ClipInRegion( thumbnail, sysfont, sysfont.m_FontSize, rect ) ;
					}
				}

				if( m_SimData_world.del_enable_flg != 0 )
				{
					// ‰Â‚ÌÝ’èŽž
					m_DeleteButton.controlIsEnabled	= true ;
				}
				else
				{
					// •s‰Â‚ÌÝ’èŽž‚Í”ñ•\Ž¦
					m_DeleteButton.gameObject.SetActive(false);
				}

			}
			else
			{
				if( m_LogShow )
				{
					// A report_id of zero or less hides the log button on the default board. A
					// positive value leaves it as the prefab set it.
					if( m_SimData.report_id <= 0 )
					{
						m_LogShow.gameObject.SetActive(false);
					}
				}
				this.m_PlayerName.Text		= m_SimData.create_user_name ;
				this.m_Number.Text			= m_SimData.seq.ToString() ;
				this.m_Days.Text			= TransTimestamp(m_SimData.create_tm) ;

				{
					SimpleSpriteSystemFont	sysfont	= this.m_Thumbnail.Manager.GetComponentInChildren<SimpleSpriteSystemFont>() ;
					if( sysfont != null )
					{
						string				thumbnail = HTMLUtility.ProcessNewLine(m_SimData.body) ;
						thumbnail	= HTMLUtility.RestoreHTMLSPCharacter(thumbnail) ;
						thumbnail	= HTMLUtility.ReplaceTemplate(thumbnail, null) ;

						Rect 				rect = new Rect() ;
						rect.x = this.m_Thumbnail.Manager.RectWidth ;
						rect.y = this.m_Thumbnail.Manager.RectHeight ;

						this.m_Thumbnail.Text 		= ClipInRegion( thumbnail, sysfont, sysfont.m_FontSize, rect ) ;
					}
				}

				if( m_SimData.del_enable_flg != 0 )
				{
					// ‰Â‚ÌÝ’èŽž
					m_DeleteButton.controlIsEnabled	= true ;
				}
				else
				{
					// •s‰Â‚ÌÝ’èŽž‚Í”ñ•\Ž¦
					m_DeleteButton.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Sends the tap to the callback for the current board kind. A null callback makes the tap do
	/// nothing.
	/// </summary>
	public void				TapPlayer()
	{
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
	/// Acts only on the join board. On the other kinds the tap is ignored.
	/// </summary>
	public void				TapAlliance()
	{
		AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			//	ƒAƒ‰ƒCƒAƒ“ƒX‚Ì•ÔM
			if( this.m_AllianceTapped_join != null)
			{
				this.m_AllianceTapped_join( m_SimData_join );
			}
		}
	}

	/// <summary>
	/// Uses the same dispatch as TapPlayer, but with the detail callbacks.
	/// </summary>
	public void				TapDetail()
	{
		AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			//	Ú×•\Ž¦
			if( this.m_DetailTapped_join != null)
			{
				this.m_DetailTapped_join( m_SimData_join );
			}
		}
		else
		if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			//	Ú×•\Ž¦
			if( this.m_DetailTapped_world != null)
			{
				this.m_DetailTapped_world( m_SimData_world );
			}
		}
		else
		{
			//	Ú×•\Ž¦
			if( this.m_DetailTapped != null)
			{
				this.m_DetailTapped( m_SimData );
			}
		}
	}

	/// <summary>
	/// Uses the same dispatch as TapPlayer, but with the delete callbacks.
	/// </summary>
	public void				TapDelete()
	{
		AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			if( this.m_DeleteTapped_join != null)
			{
				this.m_DeleteTapped_join( m_SimData_join );
			}
		}
		else
		if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			if( this.m_DeleteTapped_world != null)
			{
				this.m_DeleteTapped_world( m_SimData_world );
			}
		}
		else
		{
			if( this.m_DeleteTapped != null)
			{
				this.m_DeleteTapped( m_SimData );
			}
		}
	}

	/// <summary>
	/// Sets the text area's size and wrapping width to region.x so that measured wrapping matches
	/// display. It then measures the whole string. If the string is taller than region.y, it
	/// binary-searches for the longest prefix whose wrapped height fits.
	/// </summary>
	private string ClipInRegion( string str, SimpleSpriteSystemFont sysfont, float fontsize, Rect region )
	{
		sysfont.TextArea.SetFontSize( fontsize ) ;
		sysfont.TextArea.SetFontItalic( fontsize ) ;
		sysfont.TextArea.SetFontBold( fontsize ) ;
		sysfont.TextArea.SetWrappingWidth( region.x ) ;
		sysfont.m_WrappingWidth	= region.x ;

		float width=0, height=0 ;
		sysfont.GetStringSize( str, out width, out height ) ;

		// clip string to region.y
		if( height > region.y )
		{
			int lo = 0; 
			int hi = str.Length;
			// Invariant: a prefix of length lo fits and a prefix of length hi does not. For a
			// 100-character string, mid 50 fits so lo becomes 50; mid 75 is too tall so hi becomes
			// 75. The search stops when hi equals lo+1.
			while (lo + 1 < hi)
			{
			    int mid = (lo + hi) / 2;
				string substr = str.Substring(0, mid) ;
				sysfont.GetStringSize( substr, out width, out height ) ;

			    if (height <= region.y)
					lo = mid;
			    else
					hi = mid;
			}
			// The cut can land mid-word, and no ellipsis is added. If even one character is too
			// tall, lo stays 0 and the result is empty.
			str = str.Substring(0, lo) ;
		}

		return str ;
	}

	/// <summary>
	/// Splits the body on "\n", "&lt;BR&gt;" or "&lt;br&gt;" and joins the first four parts or
	/// fewer with '\n'. numLines receives the total part count. For example,
	/// "a&lt;br&gt;b\nc\nd\ne" returns "a\nb\nc\nd" with numLines 5. An empty body yields "" with
	/// numLines 1.
	/// </summary>
	private string CreateThumbnail( string body, ref int numLines )
	{
		string[] delimiters = { "\n", "<BR>", "<br>" } ;
		string[] splits = body.Split(delimiters, StringSplitOptions.None );
		
		int numLine = Math.Min( splits.Length, 4 ) ;

		string thumbnail = string.Empty ;
		for( int i = 0; i < numLine; i ++)
		{
			thumbnail += splits[i] ;
			if( i < numLine -1 )
			{
				thumbnail += '\n' ;
			}
		}

		numLines = splits.Length ;

		return thumbnail ;
	}

	/// <summary>
	/// Formats the message time through BundleInfo in its MEDIUM date style.
	/// </summary>
	private string TransTimestamp(long time)
	{
		
		return BundleInfo.GetSystemDateTime0( time, BundleInfo.DateStyle.MEDIUM ) ;
	}

	/// <summary>
	/// Forwards m_SimData only on the default board. Taps on the join and world boards do nothing.
	/// </summary>
	private void TapLogShow()
	{
		AppGlobal.BBSTransition 	bbs_type = AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
		}
		else
		{	
			if( this.m_LogShowTapped != null)
			{
				this.m_LogShowTapped( m_SimData );
			}
		}
	}

	
}
