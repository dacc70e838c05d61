using UnityEngine;

/// <summary>
/// The window the town opens when alliances have invited the player: it holds the invitations
///. Closing it destroys the window, which the town waits for.
/// </summary>
public class InvitationAllianceApp : MonoBehaviour
{
	private SIM_InvitationAlliance[]	m_Data;
	private bool						m_RegisterdBackKey;

	public SIM_InvitationAlliance[] Data { get { return m_Data; } }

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

	public void SetData(SIM_InvitationAlliance[] data)
	{
		m_Data = data;
	}

	public void PushClose()
	{
		Destroy(gameObject);
	}
}
