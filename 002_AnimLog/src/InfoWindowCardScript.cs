using UnityEngine;

/// <summary>
/// The window (SIM/InfoWindow/Prefabs/InfoWindowCard) that tells of a monster or commander
/// obtained: the card's name and the popup's messages. OK or the back key closes it by destroying
/// the window object, which is what its opener waits for.
/// </summary>
public class InfoWindowCardScript : MonoBehaviour
{
	public SystemText_Active2Script m_CardNameText;
	// メッセージ1～3の表示先.
	public SystemText_Active2Script[] m_MessageTexts = new SystemText_Active2Script[0];
	public UIButton m_OkButton;

	SIM_PopupMessageList m_Popup;
	string m_CardName = string.Empty;
	bool m_BackRegistered = false;

	/// <summary>
	/// The card's name and the messages, one a line, empty ones left out.
	/// </summary>
	public string Text
	{
		get
		{
			var lines = new System.Collections.Generic.List<string>();
			if( !string.IsNullOrEmpty( m_CardName ) )
			{
				lines.Add( m_CardName );
			}
			if( m_Popup != null )
			{
				foreach( string msg in new string[] { m_Popup.msg1, m_Popup.msg2, m_Popup.msg3 } )
				{
					if( !string.IsNullOrEmpty( msg ) )
					{
						lines.Add( HTMLUtility.ProcessNewLine( msg ) );
					}
				}
			}
			return string.Join( "\n", lines.ToArray() );
		}
	}

	/// <summary>
	/// A popup carries a monster or a commander; when it has both the monster is shown.
	/// </summary>
	public void Init( SIM_PopupMessageList popup )
	{
		m_Popup = popup;

		if( popup.monster != null )
		{
			m_CardName = AppGlobal.GetMonsterAwakeName( popup.monster );
		}
		else if( popup.commander != null )
		{
			m_CardName = popup.commander.name != null ? popup.commander.name : string.Empty;
		}
		else
		{
			m_CardName = string.Empty;
		}

		if( m_CardNameText != null )
		{
			m_CardNameText.Text = m_CardName;
		}

		string[] messages = new string[] { popup.msg1, popup.msg2, popup.msg3 };
		for( int i = 0; i < m_MessageTexts.Length && i < messages.Length; i++ )
		{
			if( m_MessageTexts[i] != null )
			{
				m_MessageTexts[i].Text = messages[i] != null ? HTMLUtility.ProcessNewLine( messages[i] ) : string.Empty;
			}
		}

		if( m_OkButton != null )
		{
			m_OkButton.scriptWithMethodToInvoke = this;
			m_OkButton.methodToInvoke = "TapOK";
		}

		if( !m_BackRegistered )
		{
			// 戻るキーはこのウィンドウだけに届くよう新しい段に登録する.
			QuitManager.PushBackDelegate();
			QuitManager.RegisterBackDelegate( this.TapOK );
			m_BackRegistered = true;
		}
	}

	public void TapOK()
	{
		if( m_BackRegistered )
		{
			QuitManager.UnregisterBackDelegate( this.TapOK );
			QuitManager.PopBackDelegate();
			m_BackRegistered = false;
		}
		Destroy( gameObject );
	}
}
