using UnityEngine;

/// <summary>
/// Root ("_EffectRoot") of a single-card draw effect scene: Set loads the card for the drawn
/// rarity into the effect, at m_CardPoint.
/// </summary>
[AddComponentMenu("")]
public class GachaScenePrefabLoad : MonoBehaviour
{
	// The card prefab of each rarity, indexed by rarity; a rarity past the end uses the last.
	public GameObject[]	m_CardPrefabs;
	// Where the card is placed; this object when not set.
	public Transform	m_CardPoint;

	protected GameObject	m_Card;

	public void Set(GachaSceneDef.CardDesc desc)
	{
		if (m_Card != null)
		{
			Destroy(m_Card);
			m_Card = null;
		}
		if (desc == null || m_CardPrefabs == null || m_CardPrefabs.Length == 0)
		{
			return;
		}
		int index = Mathf.Clamp(desc.m_Rarity, 0, m_CardPrefabs.Length - 1);
		if (m_CardPrefabs[index] == null)
		{
			return;
		}
		m_Card = Instantiate(m_CardPrefabs[index]) as GameObject;
		if (m_Card == null)
		{
			return;
		}
		m_Card.transform.parent = (m_CardPoint != null) ? m_CardPoint : transform;
		m_Card.transform.localPosition = Vector3.zero;
	}
}
