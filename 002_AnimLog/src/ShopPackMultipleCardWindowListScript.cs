using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The cards of a multi-card draw, laid on the attach points a page at a time. Tapping a card
/// shows it in a card window. Once Done is set (the owner's window has a result) taps are
/// ignored.
/// </summary>
[AddComponentMenu("")]
public class ShopPackMultipleCardWindowListScript : MonoBehaviour
{
	// A card: a ShopPackLineupCardScript.
	public GameObject	m_PrefabCard;
	// One card on each point; a page holds as many cards as there are points.
	public GameObject[]	m_AttachPoints;
	public UIButton		m_PageLeft;
	public UIButton		m_PageRight;

	protected List<SIM_Monster>	m_Cards = new List<SIM_Monster>();
	protected List<GameObject>	m_InstancedCards = new List<GameObject>();
	protected int				m_Page = 0;
	protected bool				m_Done = false;
	private bool				m_StartCardFlow = false;

	public bool Done
	{
		set { m_Done = value; }
	}

	public void SetInitData(SIM_ShopPackGachaExec GachaData)
	{
		SetInitData(GachaData.array);
	}

	public void SetInitData(SIM_ShopPackGachaExec.Array[] array)
	{
		m_Cards.Clear();
		m_Page = 0;
		// Only monster prizes have a card.
		if (array != null)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null && array[i].monster != null)
				{
					m_Cards.Add(array[i].monster);
				}
			}
		}

		bool pages = (PageCount() > 1);
		if (m_PageLeft != null) m_PageLeft.gameObject.SetActive(pages);
		if (m_PageRight != null) m_PageRight.gameObject.SetActive(pages);

		PlaceCurrentPage();
	}

	private int PageSize()
	{
		return (m_AttachPoints != null) ? m_AttachPoints.Length : 0;
	}

	private int PageCount()
	{
		int size = PageSize();
		if (size == 0)
		{
			return 0;
		}
		return (m_Cards.Count + size - 1) / size;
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
		int size = PageSize();
		if (size == 0 || m_PrefabCard == null)
		{
			return;
		}
		for (int i = 0; i < size; i++)
		{
			int index = m_Page * size + i;
			if (index >= m_Cards.Count || m_AttachPoints[i] == null)
			{
				break;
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
				card.InitWithUniqID(m_Cards[index], CardTapped, index);
			}
			m_InstancedCards.Add(obj);
		}
	}

	// Pages wrap around at both ends.
	public void PageScrollLeft()
	{
		int count = PageCount();
		if (count == 0) return;
		m_Page = (m_Page - 1 + count) % count;
		PlaceCurrentPage();
	}

	public void PageScrollRight()
	{
		int count = PageCount();
		if (count == 0) return;
		m_Page = (m_Page + 1) % count;
		PlaceCurrentPage();
	}

	private void CardTapped(ShopPackLineupCardScript card)
	{
		if (m_Done)
		{
			return;
		}
		StartCoroutine(CardFlowMng(card));
	}

	private IEnumerator CardFlowMng(ShopPackLineupCardScript card)
	{
		// One card window at a time; taps meanwhile are dropped.
		if (m_Done || m_StartCardFlow)
		{
			yield break;
		}
		m_StartCardFlow = true;

		GameObject go = Instantiate(ResourceManager.Load(ShopApplicationScript.PrefabPath + "ShopPackCardWindow")) as GameObject;
		ShopPackCardWindowScript wnd = (go != null) ? go.GetComponent<ShopPackCardWindowScript>() : null;
		if (wnd != null)
		{
			SceneManager.AppendSceneRoot(go);
			// In front of this list.
			go.transform.position = new Vector3(0f, 0f, transform.position.z - 1f);
			wnd.SetInitData(card.m_MonsterData, ShopPackCardWindowScript.ButtonState.HIDE, ShopPackCardWindowScript.ButtonState.HIDE, ShopPackCardWindowScript.ButtonState.HIDE);
			while (wnd.Status == ShopPackCardWindowScript.STATUS.NONE)
			{
				yield return null;
			}
			wnd.Close();
		}
		if (go != null)
		{
			Destroy(go);
		}

		m_StartCardFlow = false;
	}
}
