using UnityEngine;

/// <summary>
/// Root of the multiple-card draw effect (GachaEffect/Prefabs/GachaMultiple): Init shows the
/// effect of one element and lays one card of each drawn rarity on the card points, in order.
/// </summary>
[AddComponentMenu("")]
public class GachaMultipleCard : MonoBehaviour
{
	// The effect of each element, indexed by GachaSceneDef.Element; only the chosen one is shown.
	public GameObject[]	m_ElementEffects;
	// The card prefab of each rarity, indexed by rarity; a rarity past the end uses the last.
	public GameObject[]	m_CardPrefabs;
	// Where the cards go, one point a card; cards past the last point are not shown.
	public Transform[]	m_CardPoints;

	public void Init(GachaSceneDef.Element element, GachaSceneDef.CardDesc[] cards)
	{
		if (m_ElementEffects != null)
		{
			for (int i = 0; i < m_ElementEffects.Length; i++)
			{
				if (m_ElementEffects[i] != null)
				{
					m_ElementEffects[i].SetActive(i == (int)element);
				}
			}
		}

		if (cards == null || m_CardPoints == null || m_CardPrefabs == null || m_CardPrefabs.Length == 0)
		{
			return;
		}
		for (int i = 0; i < cards.Length && i < m_CardPoints.Length; i++)
		{
			if (cards[i] == null || m_CardPoints[i] == null)
			{
				continue;
			}
			int index = Mathf.Clamp(cards[i].m_Rarity, 0, m_CardPrefabs.Length - 1);
			if (m_CardPrefabs[index] == null)
			{
				continue;
			}
			GameObject card = Instantiate(m_CardPrefabs[index]) as GameObject;
			if (card == null)
			{
				continue;
			}
			card.transform.parent = m_CardPoints[i];
			card.transform.localPosition = Vector3.zero;
		}
	}
}
