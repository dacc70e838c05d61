using UnityEngine;

/// <summary>
/// The training-house window opened from the facility window: it holds the training house it
/// manages, and closing it gives the town back its normal mode.
/// </summary>
public class CityVitalityHouse : MonoBehaviour
{
	private CityFacility.Data	m_Facility;
	private bool				m_RegisterdBackKey;

	/// <summary>
	/// The training house; setting it takes the town out of normal mode while the window is open.
	/// </summary>
	public CityFacility.Data Facility
	{
		get { return m_Facility; }
		set
		{
			m_Facility = value;
			City.SetExternalTransferMode();
		}
	}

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

	public void PushClose()
	{
		City.SetNormalMode();
		Destroy(gameObject);
	}
}
