using UnityEngine;

/// <summary>
/// The window the town opens when the server recommends alliances to join: it holds the
/// recommended alliances. Closing it destroys the window, which the
/// town waits for.
/// </summary>
public class RecommendAllianceApp : MonoBehaviour
{
	private SIM_RecommendAlliance[]	m_Data;
	private bool					m_RegisterdBackKey;

	public SIM_RecommendAlliance[] Data { get { return m_Data; } }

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

	public void SetData(SIM_RecommendAlliance[] data)
	{
		m_Data = data;
	}

	public void PushClose()
	{
		Destroy(gameObject);
	}
}
