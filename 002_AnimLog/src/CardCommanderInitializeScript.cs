using UnityEngine;

/// <summary>
/// Sets up the face of a commander card prefab for one commander. The status text (the
/// commander's level) is a list part: it is shown only when the card is built for a list, not for
/// a card standing in a unit.
/// </summary>
[AddComponentMenu("")]
public class CardCommanderInitializeScript : MonoBehaviour
{
	public SpriteText m_StatusSpriteText;		// ステータス表示 (レベル)

	private SIM_Commander m_Commander = null;

	public void Initialize(SIM_Commander commander, bool isList)
	{
		m_Commander = commander;

		if (m_StatusSpriteText == null)
		{
			return;
		}
		m_StatusSpriteText.gameObject.SetActive(isList);
		if (isList && m_Commander.uniqData != null)
		{
			m_StatusSpriteText.Text = MLTable.GetString(3409) + m_Commander.uniqData.level;
		}
		else
		{
			m_StatusSpriteText.Text = string.Empty;
		}
	}
}
