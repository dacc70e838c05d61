/*
 * Paged grid of selection pack cards. SetInitData copies each entry's hold flag into
 * m_CheckedCards, groups entries into pages by filling attach points, then instantiates the cards
 * of the current page; each page change destroys and rebuilds the cards. Card checks write back to
 * m_CheckedCards, which the GetHold methods read, so choices survive page changes. Tapping a card
 * opens a detail window in a coroutine, with m_StartCardFlow allowing one at a time and m_Done
 * blocking new ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class SelectionPackWindowListScript : MonoBehaviour
{
	public bool Done
	{
		set
		{
			this.m_Done = value;
		}
	}

	private void ClearInstancedCard()
	{
		for (int i = 0; i < this.m_InstancedCards.Count; i++)
		{
			UnityEngine.Object.Destroy(this.m_InstancedCards[i]);
		}
		this.m_InstancedCards.Clear();
	}

	private void PlaceCard(int index, Vector3 pos, SIM_Monster mns)
	{
		GameObject cardObject = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackCard")) as GameObject;
		// Position is set before parenting; assigning transform.parent keeps the world position,
		// so the card stays on the attach point.
		cardObject.transform.position = pos;
		cardObject.transform.parent = base.transform;
		SelectionPackCardScript cardScript = cardObject.GetComponent<SelectionPackCardScript>();
		// The check state comes from m_CheckedCards rather than the card, so a rebuilt card shows
		// a choice made on an earlier visit to the page.
		cardScript.Init(index, mns, new SelectionPackCardScript.Callback(this.CardTapped), new SelectionPackCardScript.Callback(this.CardChecked), this.m_CheckedCards[index]);
		this.m_InstancedCards.Add(cardObject);
	}

	private void CreatePage()
	{
		// Attach points are laid out as two rows; rowLength is the length of one row.
		int rowLength = this.m_AttachPoints.Length / 2;
		if (rowLength == 0)
		{
			return;
		}
		int slot = 0;
		List<int> page = new List<int>();
		// A size 0 monster takes one slot; any other size takes two neighbouring slots in one row,
		// skipping a slot when the next one lies in the next row. With six attach points (rows of
		// three), a large card reaching slot 2 skips to slot 3, fills 3 and 4, and the next card
		// starts at slot 5.
		for (int i = 0; i < this.m_CardData.Length; i++)
		{
			SIM_Monster monster = this.m_CardData[i].monster;
			if (AppGlobal.GetMonster(monster.m_id).size == 0)
			{
				page.Add(i);
				slot++;
				if (slot >= this.m_AttachPoints.Length)
				{
					// A full page is stored and a new one started, so the loop places every entry
					// on some page.
					this.m_PageManager.m_Pages.Add(page);
					slot = 0;
					page = new List<int>();
				}
			}
			else
			{
				bool placed = false;
				while (!placed)
				{
					int slotRow = slot / rowLength;
					int nextSlotRow = (slot + 1) / rowLength;
					if (slotRow == nextSlotRow)
					{
						page.Add(i);
						slot++;
						placed = true;
					}
					slot++;
					if (slot >= this.m_AttachPoints.Length)
					{
						this.m_PageManager.m_Pages.Add(page);
						slot = 0;
						page = new List<int>();
					}
				}
			}
		}
		// Adds the last, partly filled page; no empty page is added when the entries fill the
		// pages exactly.
		if (page != null && page.Count > 0)
		{
			this.m_PageManager.m_Pages.Add(page);
		}
	}

	private void PlaceCurrentPage(int currentpage)
	{
		if (this.m_PageManager.m_Pages.Count <= 0)
		{
			return;
		}
		int rowLength = this.m_AttachPoints.Length / 2;
		if (rowLength == 0)
		{
			return;
		}
		// Every card from the previous page is destroyed before placing, so only the current
		// page's cards exist.
		this.ClearInstancedCard();
		int slot = 0;
		List<int> currentPage = this.m_PageManager.CurrentPage;
		for (int i = 0; i < currentPage.Count; i++)
		{
			int index = currentPage[i];
			SIM_Monster monster = this.m_CardData[index].monster;
			if (slot >= this.m_AttachPoints.Length)
			{
				break;
			}
			if (AppGlobal.GetMonster(monster.m_id).size == 0)
			{
				this.PlaceCard(index, this.m_AttachPoints[slot].transform.position, monster);
			}
			else
			{
				bool placed = false;
				while (!placed)
				{
					// A wide card needs two slots; with fewer than two left, the card is not
					// placed.
					if (slot + 1 >= this.m_AttachPoints.Length)
					{
						break;
					}
					int slotRow = slot / rowLength;
					int nextSlotRow = (slot + 1) / rowLength;
					if (slotRow == nextSlotRow)
					{
						Vector3 slotPos = this.m_AttachPoints[slot].transform.position;
						Vector3 nextSlotPos = this.m_AttachPoints[slot + 1].transform.position;
						// The wide card sits at the midpoint between its two slots.
						Vector3 pos = (slotPos + nextSlotPos) / 2f;
						this.PlaceCard(index, pos, monster);
						placed = true;
					}
					slot++;
				}
			}
			// Moves past the slot just used; for a wide card this is the second of its pair,
			// because the inner loop has already stepped once.
			slot++;
		}
	}

	public void Destroy()
	{
		this.m_Done = true;
		// Only the lineup window's close handler is removed here; the window object itself is not
		// destroyed.
		if (this.m_InstanceCardWindow != null)
		{
			ShopPackLineupCardWindowScript lineupWindow = this.m_InstanceCardWindow.GetComponent<ShopPackLineupCardWindowScript>();
			if (lineupWindow != null)
			{
				lineupWindow.DlgtOnClose = null;
			}
			this.m_InstanceCardWindow = null;
		}
	}

	private void Clear()
	{
		this.m_CardData = null;
		// The page manager and the cards are cleared before new data so that no pages from an
		// earlier set remain.
		this.m_PageManager.Clear();
		this.ClearInstancedCard();
		AppGlobal.UnloadUnusedAssets();
	}

	public void SetInitData(SIM_ShopPackGachaSelectionExec.Array[] cardData, Action<SelectionPackCardScript> checkedCallback)
	{
		this.Clear();
		this.m_CheckedCallback = checkedCallback;
		this.m_CardData = cardData;
		this.m_PageManager.m_List = cardData;
		this.m_CheckedCards = new bool[cardData.Length];
		for (int i = 0; i < cardData.Length; i++)
		{
			// Initial hold flags come from is_hold, and any nonzero value counts as held.
			this.m_CheckedCards[i] = (cardData[i].is_hold != 0);
		}
		this.CreatePage();
		// With one page or none, the paging arrows are hidden.
		if (this.m_PageManager.m_Pages.Count <= 1)
		{
			this.m_PageLeft.gameObject.SetActive(false);
			this.m_PageRight.gameObject.SetActive(false);
		}
		this.m_PageManager.Page = 0;
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	public void SetInitData(SIM_ShopPackGachaSelectionExec GachaData, Action<SelectionPackCardScript> checkedCallback)
	{
		this.SetInitData(GachaData.array, checkedCallback);
	}

	public void PageScrollLeft()
	{
		this.m_PageManager.BeforePage();
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	public void PageScrollRight()
	{
		this.m_PageManager.NextPage();
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	private void CardTapped(SelectionPackCardScript card)
	{
		if (this.m_Done)
		{
			return;
		}
		base.StartCoroutine(this.CardFlowMng(card));
	}

	private IEnumerator CardFlowMng(SelectionPackCardScript card)
	{
		if (this.m_Done)
		{
			yield break;
		}
		// A tap while another card's window is open is ignored; the flag clears only after
		// CardFlow finishes.
		if (this.m_StartCardFlow)
		{
			yield break;
		}
		this.m_StartCardFlow = true;
		yield return base.StartCoroutine(this.CardFlow(card));
		this.m_StartCardFlow = false;
		yield break;
	}

	private void CloseCardWindow()
	{
		this.m_InstanceCardWindow = null;
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	private IEnumerator CardFlow(SelectionPackCardScript card)
	{
		if (this.m_Done)
		{
			yield break;
		}
		GameObject go = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackCardWindow")) as GameObject;
		SceneManager.AppendSceneRoot(go);
		// The window is centred and placed one unit nearer on z than this list so it draws in
		// front.
		go.transform.position = new Vector3(0f, 0f, base.transform.position.z - 1f);
		ShopPackCardWindowScript wnd = go.GetComponent<ShopPackCardWindowScript>();
		wnd.SetInitData(card.m_MonsterData, ShopPackCardWindowScript.ButtonState.HIDE, ShopPackCardWindowScript.ButtonState.HIDE, ShopPackCardWindowScript.ButtonState.HIDE);
		// Polled once per frame until the window reports any status.
		while (wnd.Status == ShopPackCardWindowScript.STATUS.NONE)
		{
			yield return null;
		}
		wnd.Close();
		UnityEngine.Object.Destroy(go);
		yield break;
	}

	public int GetHoldCount()
	{
		int holdCount = 0;
		for (int i = 0; i < this.m_CheckedCards.Length; i++)
		{
			if (this.m_CheckedCards[i])
			{
				holdCount++;
			}
		}
		return holdCount;
	}

	public int[] GetHoldIndexes()
	{
		List<int> holdIndexes = new List<int>();
		for (int i = 0; i < this.m_CheckedCards.Length; i++)
		{
			if (this.m_CheckedCards[i])
			{
				holdIndexes.Add(i);
			}
		}
		// Returns null, not an empty array, when nothing is held.
		int[] indexes = null;
		if (holdIndexes.Count > 0)
		{
			indexes = new int[holdIndexes.Count];
			for (int j = 0; j < holdIndexes.Count; j++)
			{
				indexes[j] = holdIndexes[j];
			}
		}
		return indexes;
	}

	private string RarityText(int rarity)
	{
		switch (rarity)
		{
		case 1:
			return MLTable.GetString(0x50B);
		case 2:
			return MLTable.GetString(0x50C);
		case 3:
			return MLTable.GetString(0x50D);
		case 4:
			return MLTable.GetString(0x50E);
		default:
			// Any rarity outside 1 to 4 gets this default text.
			return MLTable.GetString(0x50A);
		}
	}

	public string[] GetHoldNames()
	{
		List<int> holdIndexes = new List<int>();
		for (int i = 0; i < this.m_CheckedCards.Length; i++)
		{
			if (this.m_CheckedCards[i])
			{
				holdIndexes.Add(i);
			}
		}
		string[] names = null;
		if (holdIndexes.Count > 0)
		{
			names = new string[holdIndexes.Count];
			for (int j = 0; j < holdIndexes.Count; j++)
			{
				SIM_Monster monster = this.m_CardData[holdIndexes[j]].monster;
				MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(monster.m_id);
				string rarityText;
				if ((rarityText = this.RarityText(monsterData.rarity)) == null)
				{
					rarityText = string.Empty;
				}
				string monsterName;
				if ((monsterName = AppGlobal.GetMonsterAwakeName(monster)) == null)
				{
					monsterName = string.Empty;
				}
				// Each name is the rarity text followed by the GetMonsterAwakeName result, with a
				// null part becoming empty.
				names[j] = rarityText + monsterName;
			}
		}
		return names;
	}

	private void CardChecked(SelectionPackCardScript card)
	{
		// Uses the card's index into the full array, so the flag outlives the card when it is
		// destroyed on a page change.
		this.m_CheckedCards[card.m_Index] = card.Hold;
		if (this.m_CheckedCallback != null)
		{
			this.m_CheckedCallback(card);
		}
	}

	protected GameObject m_InstanceCardWindow;

	protected SIM_ShopPackGachaSelectionExec.Array[] m_CardData;

	public GameObject[] m_AttachPoints;

	public UIButton m_PageLeft;

	public UIButton m_PageRight;

	protected CSelectionPackMonsterPageManager m_PageManager = new CSelectionPackMonsterPageManager();

	private List<GameObject> m_InstancedCards = new List<GameObject>();

	protected bool[] m_CheckedCards;

	protected Action<SelectionPackCardScript> m_CheckedCallback;

	/// <summary>
	/// Set by Destroy; it stops new card windows from opening.
	/// </summary>
	protected bool m_Done;

	private bool m_StartCardFlow;
}
