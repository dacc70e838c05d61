/*
 * Opens the touch-screen keyboard, locks UI input while it is open, and shows a busy indicator
 * until the keyboard appears or closes. Close hands the typed text to the optional callback and
 * unlocks input. Update calls Close by itself only when a callback was given. Otherwise the caller
 * polls IsDone or IsActive and calls Close.
 */
using UnityEngine;
using System.Collections;
using System;

public class SimpleKeyboard : MonoBehaviour {

	/// <summary>
	/// Not serialized, so it is Default after every load; call SetType before Open.
	/// </summary>
	[NonSerialized]
	public TouchScreenKeyboardType m_type = TouchScreenKeyboardType.Default;

	public string m_defaultText = string.Empty;

	Action<string> m_closeAction;

	protected TouchScreenKeyboard m_keyboard = null;
	bool m_multiline = false;
	bool m_indicatorShow = false;

	public void SetDefaultText( string str )
	{
		m_defaultText = str;
	}

	public string GetDefaultText()
	{
		return m_defaultText;
	}

	public void SetType(TouchScreenKeyboardType type)
	{
		m_type = type;
	}

	public void Open()
	{
		Open( false, null );
	}

	public void Open(bool multiline)
	{
		Open( multiline, null );
	}

	public void Open( Action<string> closeAction )
	{
		Open( false, closeAction );
	}

	public void Open(bool multiline, Action<string> closeAction)
	{
		m_multiline = multiline;
		m_closeAction = closeAction;

		m_keyboard = TouchScreenKeyboard.Open( m_defaultText, m_type, true, m_multiline );
		StartCoroutine( ExecuteKeyboardCheck(m_keyboard) );

		if ( m_keyboard != null && UIManager.instance != null )
		{
			UIManager.instance.LockInput();
		}
	}

	IEnumerator ExecuteKeyboardCheck( TouchScreenKeyboard keyboard )
	{
		IndicatorView.Start();

		m_indicatorShow = true;

		// The indicator stays for at least half a second, then until the keyboard is visible or no
		// longer active.
		yield return new WaitForSeconds(0.5f);
		
		while( !TouchScreenKeyboard.visible && keyboard.active )
		{
		    yield return null;
		}

		IndicatorView.Stop();
		m_indicatorShow = false;
	}

	public bool IsDone()
	{
		return m_keyboard.done;
	}

	public bool IsActive()
	{
		return m_keyboard.active;
	}

	public void SetActive( bool active )
	{
		m_keyboard.active = active;
	}

	public bool IsVisible()
	{
		return TouchScreenKeyboard.visible;
	}

	public string GetText()
	{
		return m_keyboard.text;
	}

	/// <summary>
	/// Requires an open keyboard. The callback runs at most once per Open because it is cleared
	/// right after it is called.
	/// </summary>
	public void Close()
	{
		if( m_closeAction != null )
		{
			m_closeAction( GetText() );
			m_closeAction = null;
		}

		if( m_indicatorShow )
		{
			IndicatorView.Stop();
			m_indicatorShow = false;
		}

		m_keyboard.active = false;
		m_keyboard = null;

		if ( UIManager.instance != null )
		{
			UIManager.instance.UnlockInput();
		}
	}

	void Update()
	{
		if( m_keyboard != null )
		{
			if( m_keyboard.done || !m_keyboard.active )
			{
				if( m_closeAction != null )
				{
					Close();
				}
			}
		}
	}

}
