using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One layout of the unit edit screen (the units, or a synthesis). The screen makes one at a
/// time from its prefab, hands it the screen's data with Setup, and calls Release before it
/// takes it down. A layout whose card list is rebuilt page by page keeps the card buttons it
/// made, one per card, and reuses them.
/// </summary>
public class UnitEditLayoutBase : MonoBehaviour
{
	// カード置き場のボタン (カードのIDごと)
	private Dictionary<UnitEditCommonDefine.UnitEditUniqId, GameObject> m_CardButtonCache = new Dictionary<UnitEditCommonDefine.UnitEditUniqId, GameObject>();
	// リストから外したボタンの置き場
	private Transform m_OffCardRoot = null;

	/// <summary>
	/// Builds the layout's cards from the screen's data.
	/// </summary>
	public virtual void Setup(UnitEditDataBaseScript dataBaseScript)
	{
	}

	/// <summary>
	/// Lets go of what the layout holds before it is destroyed.
	/// </summary>
	public virtual void Release()
	{
	}

	/// <summary>
	/// Puts a new scroll list from the prefab under parent, in place of the one there.
	/// </summary>
	protected UIScrollList InitScrollList(Transform parent, Object prefab)
	{
		foreach (UIScrollList old in parent.GetComponentsInChildren<UIScrollList>(true))
		{
			Destroy(old.gameObject);
		}
		GameObject list = Instantiate(prefab) as GameObject;
		list.transform.parent = parent;
		list.transform.position = parent.position;
		return list.GetComponent<UIScrollList>();
	}

	/// <summary>
	/// Takes every kept card button off the list it stands in, so that the list can be rebuilt
	/// without destroying them.
	/// </summary>
	protected void linkOffCardButton()
	{
		if (m_OffCardRoot == null)
		{
			m_OffCardRoot = new GameObject("OffCardButtons").transform;
			m_OffCardRoot.parent = transform;
			m_OffCardRoot.position = transform.position;
		}
		foreach (GameObject button in m_CardButtonCache.Values)
		{
			if (button != null)
			{
				button.transform.parent = m_OffCardRoot;
			}
		}
	}

	/// <summary>
	/// Hides the kept card buttons that the rebuilt list did not take.
	/// </summary>
	protected void deactiveOffCardButton()
	{
		if (m_OffCardRoot == null)
		{
			return;
		}
		foreach (Transform button in m_OffCardRoot)
		{
			button.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The kept button of that card, set up again for the card list of a synthesis; null when
	/// the card has none yet.
	/// </summary>
	protected GameObject GetCacheCardButtonOfCardsFileSkill(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject button;
		if (!m_CardButtonCache.TryGetValue(cardData.GetUniqId(), out button) || button == null)
		{
			return null;
		}
		button.SetActive(true);
		UnitEditInstantiateCard.InitializeCardButtonOfCardsFileSkill(button);
		return button;
	}

	/// <summary>
	/// Makes the button of that card for the card list of a synthesis, and keeps it.
	/// </summary>
	protected GameObject InstantiateCardButtonOfCardsFileSkill(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject button = UnitEditInstantiateCard.InstantiateCardButtonOfCardsFileSkill(srcGameObject, cardData);
		m_CardButtonCache[cardData.GetUniqId()] = button;
		return button;
	}
}
