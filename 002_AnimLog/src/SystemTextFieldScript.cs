using UnityEngine;

/// <summary>
/// A text input drawn with the system font: tapping it (Open) brings up the device keyboard with
/// the current text; when the keyboard is closed with Done the typed text becomes Text and, if it
/// changed, the value-changed delegate is called. With m_UserName set only the characters allowed
/// in user names are kept. Setting Text from code calls no delegate.
/// </summary>
public class SystemTextFieldScript : MonoBehaviour
{
	public delegate void ValueChangedDelegate();

	public string m_Text = string.Empty;
	// 名前入力制限をユーザー名用にする.
	public bool m_UserName = false;
	public TouchScreenKeyboardType m_KeyboardType = TouchScreenKeyboardType.Default;
	public bool m_Multiline = false;

	ValueChangedDelegate m_ValueChangedDelegate;
	TouchScreenKeyboard m_Keyboard;

	public string Text
	{
		get { return m_Text; }
		set
		{
			m_Text = value != null ? value : string.Empty;
			// 表示用のテキストがあれば反映する.
			SystemText_ActiveScript label = GetComponentInChildren<SystemText_ActiveScript>();
			if( label != null )
			{
				label.Text = m_Text;
			}
		}
	}

	public void SetValueChangedDelegate( ValueChangedDelegate del )
	{
		m_ValueChangedDelegate = del;
	}

	/// <summary>
	/// Opens the keyboard (the field's tap handler).
	/// </summary>
	public void Open()
	{
		if( m_Keyboard != null )
		{
			return;
		}
		m_Keyboard = TouchScreenKeyboard.Open( m_Text, m_UserName ? TouchScreenKeyboardType.ASCIICapable : m_KeyboardType, false, m_Multiline );
	}

	/// <summary>
	/// Closes the keyboard without taking what was typed.
	/// </summary>
	public void Close()
	{
		if( m_Keyboard != null )
		{
			m_Keyboard.active = false;
			m_Keyboard = null;
		}
	}

	void Update()
	{
		if( m_Keyboard == null )
		{
			return;
		}
		if( !m_Keyboard.done && m_Keyboard.active )
		{
			return;
		}

		var keyboard = m_Keyboard;
		m_Keyboard = null;

		if( !keyboard.done || keyboard.wasCanceled )
		{
			return;
		}

		string text = keyboard.text != null ? keyboard.text : string.Empty;
		if( m_UserName )
		{
			text = AppGlobal.validationUserName( text );
		}

		if( text == m_Text )
		{
			return;
		}

		Text = text;
		if( m_ValueChangedDelegate != null )
		{
			m_ValueChangedDelegate();
		}
	}

	void OnDestroy()
	{
		Close();
	}
}
