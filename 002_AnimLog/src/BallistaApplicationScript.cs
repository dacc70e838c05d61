using UnityEngine;

/// <summary>
/// The ballista window opened from a ballista's facility window: it holds the ballista it was
/// opened for, and closing it gives the town back its normal mode.
/// </summary>
public class BallistaApplicationScript : MonoBehaviour
{
	private CityFacility.Data	m_Facility;
	private bool				m_RegisterdBackKey;

	public CityFacility.Data Facility { get { return m_Facility; } }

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
	/// Opens the window for ballista data; the town leaves normal mode while it is open.
	/// </summary>
	public void OpenWindow(CityFacility.Data data)
	{
		m_Facility = data;
		City.SetExternalTransferMode();
	}

	public void PushClose()
	{
		City.SetNormalMode();
		Destroy(gameObject);
	}
}
