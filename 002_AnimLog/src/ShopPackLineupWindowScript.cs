using UnityEngine;

/// <summary>
/// The lineup of a pack: every card it can give, a page at a time on the attach points, the ones
/// not yet obtained greyed. Tapping a card opens the card window, which pages through the whole
/// lineup from that card.
/// </summary>
[AddComponentMenu("")]
public class ShopPackLineupWindowScript : MonoBehaviour
{
	public SimpleSpriteSystemFont	m_TextPackName;
	// A card: a ShopPackLineupCardScript.
	public GameObject				m_PrefabCard;
	// The card window: a ShopPackLineupCardWindowScript.
	public GameObject				m_PrefabCardWindow;
	// One card on each point; a page holds as many cards as there are points.
	public GameObject[]				m_AttachPoints;
	public UIButton					m_PageLeft;
	public UIButton					m_PageRight;

	protected CPackLineupMonsterPageManager	m_PageManager = new CPackLineupMonsterPageManager();
	protected System.Collections.Generic.List<GameObject>	m_InstancedCards = new System.Collections.Generic.List<GameObject>();
	protected GameObject	m_InstanceCardWindow;

	public void SetInitData(ShopPackData pack, SimShopPackGachaListResponse response)
	{
		if (m_TextPackName != null && pack != null)
		{
			m_TextPackName.m_Text = pack.Name;
			m_TextPackName.SetText();
		}

		m_PageManager.Clear();
		if (response == null || response.data == null || response.data.monsters == null)
		{
			SetPageButtons();
			ClearInstancedCard();
			return;
		}
		m_PageManager.m_List = response.data;

		int size = (m_AttachPoints != null) ? m_AttachPoints.Length : 0;
		if (size > 0)
		{
			System.Collections.Generic.List<int> page = null;
			for (int i = 0; i < response.data.monsters.Length; i++)
			{
				if (page == null || page.Count >= size)
				{
					page = new System.Collections.Generic.List<int>();
					m_PageManager.m_Pages.Add(page);
				}
				page.Add(i);
			}
		}
		SetPageButtons();
		PlaceCurrentPage();
	}

	private void SetPageButtons()
	{
		bool pages = (m_PageManager.m_Pages.Count > 1);
		if (m_PageLeft != null) m_PageLeft.gameObject.SetActive(pages);
		if (m_PageRight != null) m_PageRight.gameObject.SetActive(pages);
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
		if (m_PageManager.m_Pages.Count == 0 || m_PrefabCard == null)
		{
			return;
		}
		System.Collections.Generic.List<int> page = m_PageManager.CurrentPage;
		for (int i = 0; i < page.Count && i < m_AttachPoints.Length; i++)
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
				card.Init(i, m_PageManager.GetMonster(i), CardTapped);
			}
			m_InstancedCards.Add(obj);
		}
	}

	public void PageScrollLeft()
	{
		if (m_PageManager.m_Pages.Count == 0) return;
		m_PageManager.BeforePage();
		PlaceCurrentPage();
	}

	public void PageScrollRight()
	{
		if (m_PageManager.m_Pages.Count == 0) return;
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
		// In front of this window.
		m_InstanceCardWindow.transform.position = new Vector3(0f, 0f, transform.position.z - 1f);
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
		// The card window may have paged elsewhere; this page is shown again.
		m_InstanceCardWindow = null;
		PlaceCurrentPage();
	}

	private void TapClose()
	{
		if (m_InstanceCardWindow != null)
		{
			ShopPackLineupCardWindowScript window = m_InstanceCardWindow.GetComponent<ShopPackLineupCardWindowScript>();
			if (window != null)
			{
				window.DlgtOnClose = null;
			}
			Destroy(m_InstanceCardWindow);
			m_InstanceCardWindow = null;
		}
		Destroy(gameObject);
	}
}
