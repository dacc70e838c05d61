using UnityEngine;

/// <summary>
/// The window the town opens when commanders found in the debris can be employed: it shows the
/// server's message. Closing it destroys the window, which the town waits for.
/// </summary>
public class DebrisCommanderApp : MonoBehaviour
{
	public SpriteText	m_MessageText;

	private string		m_Message = string.Empty;
	private bool		m_RegisterdBackKey;

	public string Message { get { return m_Message; } }

	void Awake()
	{
		m_RegisterdBackKey = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(PushClose);
	}

	void OnDestroy()
	{
		if (!m_RegisterdBackKey) { return; }
		m_RegisterdBackKey = false;
		QuitManager.UnregisterBackDelegate(PushClose);
		QuitManager.PopBackDelegate();
	}

	/// <summary>
	/// Takes the employment message of the town reply ("commander_employment").
	/// </summary>
	public void Init(string commander_employment)
	{
		m_Message = (commander_employment != null) ? HTMLUtility.ProcessNewLine(commander_employment) : string.Empty;
		if (m_MessageText != null)
		{
			m_MessageText.Text = m_Message;
		}
	}

	public void PushClose()
	{
		Destroy(gameObject);
	}
}
