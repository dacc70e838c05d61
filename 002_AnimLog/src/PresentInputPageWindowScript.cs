/*
 * Page-number entry window. The player types into a number-pad field, and GetPage turns that text
 * into a page clamped to the range 1..m_PageMax. Init must set the limits before the player
 * commits, since the clamp reads m_PageMax. The buttons and the back key only set Status, which
 * callers read to see how the window was closed.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class PresentInputPageWindowScript : MonoBehaviour
{
	public enum STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE,
		/// <summary>
		/// SCREEN_DETAIL shares value 0 with NONE, so the two compare equal.
		/// </summary>
		SCREEN_DETAIL = NONE	// still showing, no button tapped yet
	}

	// -------------------------------------------------------
	// Public memeber variables

	public UITextField m_Ui_EditComment;

	// -------------------------------------------------------
	// Protected member variables

	protected STATUS	m_Status;

	protected int m_Page;
	protected int m_PageMax;
	
	// -------------------------------------------------------
	// Properties

	public STATUS Status
	{
		get{return m_Status;}
	}


	// -------------------------------------------------------
	// Protected Functions

	void 	EZKeyboardCommitDelegate( IKeyFocusable control ) {
		// On commit the field is rewritten with the clamped value, so the player sees the page
		// that will actually be used.
		int page = GetPage();
		m_Ui_EditComment.Text = page.ToString();
	}

	public void Init( int page, int page_max )
	{
		m_Page = page;
		m_PageMax = page_max;
	}

	void 	Start(){ 
		m_Ui_EditComment.type = TouchScreenKeyboardType.NumberPad;
		m_Ui_EditComment.SetCommitDelegate( this.EZKeyboardCommitDelegate );
	}
	//! ページを取得
	public int GetPage()
	{
		string str = m_Ui_EditComment.Text;
		int page;
		// Empty or non-numeric text becomes 0, which the clamp below raises to 1. With m_PageMax
		// 5, "9" gives 5 and "abc" gives 1.
		if( !int.TryParse( str, out page ) ){
			page = 0;
		}
		page = Math.Min( m_PageMax, page );
		page = Math.Max( 1, page );
		return page;
	}

	// -------------------------------------------------------
	// MonoBehaviour methods

	void Awake()
	{
		m_Status = STATUS.NONE;
		// A back slot is pushed before TapClose is registered, and OnDestroy undoes these two
		// calls in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}

	void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}

	private void	TapOK()
	{
		m_Status = STATUS.OK;
	}

	private void	TapCancel()
	{
		m_Status = STATUS.CANCEL;
	}
	
	private void	TapClose()
	{
		m_Status = STATUS.CLOSE;
	}
}
