using UnityEngine;

/// <summary>
/// The contents of the notice window (SIM/InfoWindow/Prefabs/InfoWindow), which sits under a
/// PoleGenericWindowScript that records the button tapped: up to three message lines from the
/// server, each in its own system-font text, and the window's close button shown or not.
/// </summary>
public class InfoWindowScript : MonoBehaviour
{
	// メッセージ1～3の表示先.
	public SystemText_Active2Script[] m_MessageTexts = new SystemText_Active2Script[0];

	string[] m_Messages = new string[] { string.Empty, string.Empty, string.Empty };

	public void Init( string msg1, string msg2, string msg3 )
	{
		Init( msg1, msg2, msg3, true );
	}

	/// <summary>
	/// Shows the three messages (null shows as empty). closeButton false hides the window's close
	/// button, so only the OK button closes it.
	/// </summary>
	public void Init( string msg1, string msg2, string msg3, bool closeButton )
	{
		m_Messages[0] = msg1 != null ? HTMLUtility.ProcessNewLine( msg1 ) : string.Empty;
		m_Messages[1] = msg2 != null ? HTMLUtility.ProcessNewLine( msg2 ) : string.Empty;
		m_Messages[2] = msg3 != null ? HTMLUtility.ProcessNewLine( msg3 ) : string.Empty;

		for( int i = 0; i < m_MessageTexts.Length && i < m_Messages.Length; i++ )
		{
			if( m_MessageTexts[i] != null )
			{
				m_MessageTexts[i].Text = m_Messages[i];
			}
		}

		PoleGenericWindowScript pole = GetComponentInParent<PoleGenericWindowScript>();
		if( pole != null )
		{
			GenericWindow window = pole.GetComponentInChildren<GenericWindow>();
			if( window != null && window.m_CloseButtonObject != null )
			{
				window.m_CloseButtonObject.SetActive( closeButton );
			}
		}
	}
}
