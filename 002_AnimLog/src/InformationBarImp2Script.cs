using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The information bar: messages pushed to it are shown one at a time, in the order pushed, each
/// for its own duration (counted in real time), in a window made from m_WindowPrefab with the text
/// drawn by the system font of m_FontPrefab, inside m_Panel. The panel is hidden while no message
/// is shown.
/// </summary>
public class InformationBarImp2Script : MonoBehaviour
{
	public class CShowMessage
	{
		public string m_Message;
		public float m_Duration;

		public CShowMessage( string message, float duration )
		{
			m_Message = message != null ? message : string.Empty;
			m_Duration = duration;
		}
	}

	public GameObject m_WindowPrefab;
	public GameObject m_FontPrefab;
	public GameObject m_Panel;

	protected GameObject m_Window;
	protected float m_ElapsedTime;
	protected float m_PrevTime;

	protected Queue<CShowMessage> m_MessageQueue = new Queue<CShowMessage>();
	protected CShowMessage m_Current;

	/// <summary>
	/// The message being shown, or empty.
	/// </summary>
	public string Text
	{
		get { return m_Current != null ? m_Current.m_Message : string.Empty; }
	}

	void Update()
	{
		if( m_Current == null )
		{
			if( m_MessageQueue.Count <= 0 )
			{
				HidePanel();
				return;
			}
			m_Current = m_MessageQueue.Dequeue();
			BeginCurrent( m_Current );
			return;
		}

		float now = Time.realtimeSinceStartup;
		m_ElapsedTime += now - m_PrevTime;
		m_PrevTime = now;

		if( m_ElapsedTime >= m_Current.m_Duration )
		{
			EndCurrent();
		}
	}

	/// <summary>
	/// Queues a message after those already waiting.
	/// </summary>
	public void PushMessage( string message, float duration )
	{
		m_MessageQueue.Enqueue( new CShowMessage( message, duration ) );
	}

	/// <summary>
	/// Drops the shown and waiting messages and shows this one next.
	/// </summary>
	public void OverwriteMessage( string message, float duration )
	{
		m_MessageQueue.Clear();
		EndCurrent();
		PushMessage( message, duration );
	}

	/// <summary>
	/// Drops the shown and waiting messages. immediately also hides the panel now rather than
	/// leaving it to the next frame.
	/// </summary>
	public void Hide( bool immediately )
	{
		m_MessageQueue.Clear();
		EndCurrent();
		if( immediately )
		{
			HidePanel();
		}
	}

	protected void ShowPanel( CShowMessage message )
	{
		if( m_Panel != null )
		{
			m_Panel.SetActive( true );
		}
	}

	protected void HidePanel()
	{
		if( m_Panel != null && m_Panel.activeSelf )
		{
			m_Panel.SetActive( false );
		}
	}

	/// <summary>
	/// Starts showing message: a window with the text, one 24-unit line per line of the message,
	/// on a text area whose height is rounded up to a power of two.
	/// </summary>
	protected virtual void BeginCurrent( CShowMessage message )
	{
		ShowPanel( message );
		m_ElapsedTime = 0f;
		m_PrevTime = Time.realtimeSinceStartup;

		if( m_WindowPrefab == null )
		{
			return;
		}
		m_Window = Instantiate( m_WindowPrefab ) as GameObject;
		if( m_Panel != null )
		{
			m_Window.transform.parent = m_Panel.transform;
		}
		m_Window.transform.localPosition = Vector3.zero;

		if( m_FontPrefab == null )
		{
			return;
		}
		GameObject fontObject = Instantiate( m_FontPrefab ) as GameObject;
		SimpleSpriteSystemFont font = fontObject.GetComponentInChildren<SimpleSpriteSystemFont>();
		if( font != null )
		{
			int height = message.m_Message.Split( '\n' ).Length * 24;
			font.m_TextAreaSize = new Vector2( 1024f, (float)RoundUp( height ) );
			font.m_Text = message.m_Message;
		}
		fontObject.transform.parent = m_Window.transform;
		fontObject.transform.localPosition = Vector3.zero;
	}

	protected void EndCurrent()
	{
		if( m_Window != null )
		{
			Destroy( m_Window );
			m_Window = null;
		}
		m_Current = null;
	}

	/// <summary>
	/// The smallest power of two not below value (texture sizes): 24 gives 32, 48 gives 64.
	/// </summary>
	protected static int RoundUp( int value )
	{
		int result = 1;
		while( result < value )
		{
			result <<= 1;
		}
		return result;
	}
}
