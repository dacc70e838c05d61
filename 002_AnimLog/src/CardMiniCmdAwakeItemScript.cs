using UnityEngine;

/// <summary>
/// The mini card of a commander present in the present list (an awakened commander, or one
/// exchanged for time stones): it is placed on the item's icon button and keeps the present it
/// shows.
/// </summary>
public class CardMiniCmdAwakeItemScript : MonoBehaviour
{
	private SIM_PresentList.Present m_Present;

	public void Initialize( SIM_PresentList.Present present )
	{
		m_Present = present;
	}
}
