using UnityEngine;

/// <summary>
/// The quest box of the town: tapping it opens the quest catalog (the town goes to quest mode)
/// and tapping again closes it.
/// </summary>
public class QuestCatalogScript : MonoBehaviour
{
	private bool	m_IsOpen;

	public bool IsOpen { get { return m_IsOpen; } }

	/// <summary>
	/// Opens the catalog if the town is in normal mode, or closes an open one.
	/// </summary>
	public void TapBox()
	{
		if (m_IsOpen)
		{
			m_IsOpen = false;
			City.SetNormalMode();
			return;
		}
		// Outside the town (no City) the catalog simply opens.
		City city = FindObjectOfType(typeof(City)) as City;
		if (city != null && !City.SetQuestMode())
		{
			return;
		}
		m_IsOpen = true;
	}
}
