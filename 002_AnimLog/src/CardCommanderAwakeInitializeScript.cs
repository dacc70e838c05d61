using UnityEngine;

/// <summary>
/// The awakening part of a commander card on the commander awakening layout: the commander it
/// shows (its unique id) and its awake count, which is shown on the cards of the list only.
/// </summary>
[AddComponentMenu("")]
public class CardCommanderAwakeInitializeScript : MonoBehaviour
{
	public SpriteText m_AwakeSpriteText;		// 覚醒数
	public long m_UniqueID = -1;				// 将軍のユニークID

	public void UpdateAwake(SIM_Commander commander, bool isList)
	{
		m_UniqueID = (commander.uniqData != null) ? commander.uniqData.u_id : -1;

		if (m_AwakeSpriteText == null)
		{
			return;
		}
		m_AwakeSpriteText.gameObject.SetActive(isList);
		m_AwakeSpriteText.Text = (isList && commander.uniqData != null) ? commander.uniqData.awake.ToString() : string.Empty;
	}
}
