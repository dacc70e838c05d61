using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cards of the collection scene: the obtained-card list split into pages of
/// ShopCollectionPage.PAGE_NUM_S cards (the small card view), one page shown at a time on the
/// attach points, the cards not yet obtained greyed. Tapping a card opens the card window, which
/// pages through the whole collection from that card.
/// </summary>
public class ShopCollectionCardAppScript : MonoBehaviour
{
	// A card: a ShopPackLineupCardScript.
	public GameObject	m_PrefabCard;
	// The card window: a ShopPackLineupCardWindowScript.
	public GameObject	m_PrefabCardWindow;
	// One card on each point, in page order.
	public GameObject[]	m_AttachPoints;
	public UIButton		m_PageLeft;
	public UIButton		m_PageRight;
	// The page shown, of how many ("1/2").
	public SpriteText	m_TextPage;

	// ページリスト
	protected List<ShopCollectionPage> m_PageList = new List<ShopCollectionPage>();
	// The same pages as indexes into the list, for the card window's paging.
	protected CPackLineupMonsterPageManager	m_PageManager = new CPackLineupMonsterPageManager();
	protected List<GameObject>	m_InstancedCards = new List<GameObject>();
	protected GameObject		m_InstanceCardWindow;

	/// <summary>
	/// 初期化: the list from the server, in its order; the last page holds what is left.
	/// </summary>
	public void Init(SIM_ShopPackGachaList list)
	{
		m_PageList.Clear();
		m_PageManager.Clear();
		m_PageManager.m_List = list;

		ShopCollectionPage page = null;
		for (int i = 0; i < list.monsters.Length; i++)
		{
			if (page == null || page.m_CardList.Count >= ShopCollectionPage.PAGE_NUM_S)
			{
				page = new ShopCollectionPage();
				m_PageList.Add(page);
				m_PageManager.m_Pages.Add(new List<int>());
			}
			page.m_CardList.Add(list.monsters[i]);
			m_PageManager.m_Pages[m_PageManager.m_Pages.Count - 1].Add(i);
		}

		bool pages = (m_PageList.Count > 1);
		if (m_PageLeft != null) m_PageLeft.gameObject.SetActive(pages);
		if (m_PageRight != null) m_PageRight.gameObject.SetActive(pages);
		PlaceCurrentPage();
	}

	private void ClearInstancedCard()
	{
		for (int i = 0; i < m_InstancedCards.Count; i++)
		{
			Destroy(m_InstancedCards[i]);
		}
		m_InstancedCards.Clear();
	}

	private void PlaceCurrentPage()
	{
		ClearInstancedCard();
		if (m_PageList.Count == 0 || m_PrefabCard == null || m_AttachPoints == null)
		{
			return;
		}
		List<SIM_ShopPackGachaList.SIM_GachaListMonster> cards = m_PageList[m_PageManager.Page].m_CardList;
		for (int i = 0; i < cards.Count && i < m_AttachPoints.Length; i++)
		{
			if (m_AttachPoints[i] == null)
			{
				continue;
			}
			GameObject obj = Instantiate(m_PrefabCard) as GameObject;
			if (obj == null)
			{
				return;
			}
			obj.SetActive(true);
			obj.transform.position = m_AttachPoints[i].transform.position;
			obj.transform.parent = transform;
			ShopPackLineupCardScript card = obj.GetComponent<ShopPackLineupCardScript>();
			if (card != null)
			{
				// The card's index is its place in the page.
				card.Init(i, cards[i], CardTapped);
			}
			m_InstancedCards.Add(obj);
		}
		if (m_TextPage != null)
		{
			m_TextPage.Text = string.Format("{0}/{1}", m_PageManager.Page + 1, m_PageList.Count);
		}
	}

	// Pages wrap around at both ends.
	public void PageScrollLeft()
	{
		if (m_PageList.Count == 0) return;
		m_PageManager.BeforePage();
		PlaceCurrentPage();
	}

	public void PageScrollRight()
	{
		if (m_PageList.Count == 0) return;
		m_PageManager.NextPage();
		PlaceCurrentPage();
	}

	private void CardTapped(ShopPackLineupCardScript card)
	{
		// One card window at a time.
		if (m_InstanceCardWindow != null || m_PrefabCardWindow == null || card.m_Index < 0)
		{
			return;
		}
		m_PageManager.Index = card.m_Index;

		m_InstanceCardWindow = Instantiate(m_PrefabCardWindow) as GameObject;
		if (m_InstanceCardWindow == null)
		{
			return;
		}
		SceneManager.AppendSceneRoot(m_InstanceCardWindow);
		ShopPackLineupCardWindowScript window = m_InstanceCardWindow.GetComponent<ShopPackLineupCardWindowScript>();
		if (window == null)
		{
			Destroy(m_InstanceCardWindow);
			m_InstanceCardWindow = null;
			return;
		}
		window.DlgtOnClose = CloseCardWindow;
		window.SetInitData(m_PageManager.GetCurrentMonster().monster, m_PageManager);
	}

	private void CloseCardWindow()
	{
		// The card window may have paged elsewhere; that page is shown now.
		m_InstanceCardWindow = null;
		PlaceCurrentPage();
	}
}
