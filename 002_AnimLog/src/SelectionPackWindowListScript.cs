using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000A66 RID: 2662
[AddComponentMenu("")]
public class SelectionPackWindowListScript : MonoBehaviour
{
	// Token: 0x170009B8 RID: 2488
	// (get) Token: 0x0600699D RID: 27037 RVA: 0x0045FB9A File Offset: 0x0045DD9A
	// (set) Token: 0x0600699E RID: 27038 RVA: 0x0045FBA2 File Offset: 0x0045DDA2
	public bool Done
	{
		set
		{
			this.m_Done = value;
		}
	}

	// Token: 0x0600699F RID: 27039 RVA: 0x0045FBAC File Offset: 0x0045DDAC
	private void ClearInstancedCard()
	{
		// Destroy is deferred to the end of the frame, so old cards linger until then.
		for (int i = 0; i < this.m_InstancedCards.Count; i++)
		{
			UnityEngine.Object.Destroy(this.m_InstancedCards[i]);
		}
		this.m_InstancedCards.Clear();
	}

	// Token: 0x060069A0 RID: 27040 RVA: 0x0045FBF0 File Offset: 0x0045DDF0
	private void PlaceCard(int index, Vector3 pos, SIM_Monster mns)
	{
		GameObject cardObject = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackCard")) as GameObject;
		// Position is set before parenting, so the world position from the attach point is kept.
		cardObject.transform.position = pos;
		cardObject.transform.parent = base.transform;
		SelectionPackCardScript cardScript = cardObject.GetComponent<SelectionPackCardScript>();
		cardScript.Init(index, mns, new SelectionPackCardScript.Callback(this.CardTapped), new SelectionPackCardScript.Callback(this.CardChecked), this.m_CheckedCards[index]);
		this.m_InstancedCards.Add(cardObject);
	}

	// Token: 0x060069A1 RID: 27041 RVA: 0x0045FC70 File Offset: 0x0045DE70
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
		for (int i = 0; i < this.m_CardData.Length; i++)
		{
			SIM_Monster monster = this.m_CardData[i].monster;
			// A size-0 card takes one slot; a page is closed once every slot is used.
			if (AppGlobal.GetMonster(monster.m_id).size == 0)
			{
				page.Add(i);
				slot++;
				if (slot >= this.m_AttachPoints.Length)
				{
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
					// Larger cards need two neighbouring slots in one row. If the current slot is
					// the last in its row, it is skipped and the next one is tried; e.g. with rows
					// of 3, slot 2 and slot 3 lie in different rows, so slot 2 is left empty.
					int slotRow = slot / rowLength;
					int nextSlotRow = (slot + 1) / rowLength;
					if (slotRow == nextSlotRow)
					{
						page.Add(i);
						slot++;
						placed = true;
					}
					// Together with the increment above, a placed large card uses two slots.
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
		// The last partly filled page is kept; an empty card array yields no pages.
		if (page != null && page.Count > 0)
		{
			this.m_PageManager.m_Pages.Add(page);
		}
	}

	// Token: 0x060069A2 RID: 27042 RVA: 0x0045FDAC File Offset: 0x0045DFAC
	private void PlaceCurrentPage(int currentpage)
	{
		// With no pages CurrentPage would fail, so nothing is drawn and old cards stay.
		if (this.m_PageManager.m_Pages.Count <= 0)
		{
			return;
		}
		int rowLength = this.m_AttachPoints.Length / 2;
		if (rowLength == 0)
		{
			return;
		}
		this.ClearInstancedCard();
		int slot = 0;
		List<int> currentPage = this.m_PageManager.CurrentPage;
		for (int i = 0; i < currentPage.Count; i++)
		{
			int index = currentPage[i];
			SIM_Monster monster = this.m_CardData[index].monster;
			// Must mirror the slot walk in CreatePage, or cards would be drawn in other slots than
			// the page was built for.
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
					// A large card with no pair of slots left is silently not placed.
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
						// A large card sits midway between its two slots.
						Vector3 pos = (slotPos + nextSlotPos) / 2f;
						this.PlaceCard(index, pos, monster);
						placed = true;
					}
					slot++;
				}
			}
			// Advances past the last slot used by this card.
			slot++;
		}
	}

	// Token: 0x060069A3 RID: 27043 RVA: 0x0045FF26 File Offset: 0x0045E126
	public void Destroy()
	{
		this.m_Done = true;
		if (this.m_InstanceCardWindow != null)
		{
			ShopPackLineupCardWindowScript lineupWindow = this.m_InstanceCardWindow.GetComponent<ShopPackLineupCardWindowScript>();
			if (lineupWindow != null)
			{
				// The close callback is cleared so a window outliving this list cannot call back
				// into it.
				lineupWindow.DlgtOnClose = null;
			}
			this.m_InstanceCardWindow = null;
		}
	}

	// Token: 0x060069A4 RID: 27044 RVA: 0x0045FF6A File Offset: 0x0045E16A
	private void Clear()
	{
		this.m_CardData = null;
		this.m_PageManager.Clear();
		this.ClearInstancedCard();
		AppGlobal.UnloadUnusedAssets();
	}

	// Token: 0x060069A5 RID: 27045 RVA: 0x0045FF8A File Offset: 0x0045E18A
	public void SetInitData(SIM_ShopPackGachaSelectionExec.Array[] cardData, Action<SelectionPackCardScript> checkedCallback)
	{
		this.Clear();
		this.m_CheckedCallback = checkedCallback;
		this.m_CardData = cardData;
		this.m_PageManager.m_List = cardData;
		// The hold flags follow the server's is_hold values and are indexed like the card array.
		this.m_CheckedCards = new bool[cardData.Length];
		for (int i = 0; i < cardData.Length; i++)
		{
			this.m_CheckedCards[i] = (cardData[i].is_hold != 0);
		}
		this.CreatePage();
		// Page arrows are hidden when one page or none exists; they are never shown again here.
		if (this.m_PageManager.m_Pages.Count <= 1)
		{
			this.m_PageLeft.gameObject.SetActive(false);
			this.m_PageRight.gameObject.SetActive(false);
		}
		this.m_PageManager.Page = 0;
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	// Token: 0x060069A6 RID: 27046 RVA: 0x0045FFC8 File Offset: 0x0045E1C8
	public void SetInitData(SIM_ShopPackGachaSelectionExec GachaData, Action<SelectionPackCardScript> checkedCallback)
	{
		this.SetInitData(GachaData.array, checkedCallback);
	}

	// Token: 0x060069A7 RID: 27047 RVA: 0x0045FFD7 File Offset: 0x0045E1D7
	public void PageScrollLeft()
	{
		this.m_PageManager.BeforePage();
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	// Token: 0x060069A8 RID: 27048 RVA: 0x0045FFF4 File Offset: 0x0045E1F4
	public void PageScrollRight()
	{
		this.m_PageManager.NextPage();
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	// Token: 0x060069A9 RID: 27049 RVA: 0x00460011 File Offset: 0x0045E211
	private void CardTapped(SelectionPackCardScript card)
	{
		if (this.m_Done)
		{
			return;
		}
		// m_StartCardFlow lets only one card window open at a time; extra taps are dropped.
		base.StartCoroutine(this.CardFlowMng(card));
	}

	// Token: 0x060069AA RID: 27050 RVA: 0x0046002B File Offset: 0x0045E22B
	private IEnumerator CardFlowMng(SelectionPackCardScript card)
	{
		if (this.m_Done)
		{
			yield break;
		}
		if (this.m_StartCardFlow)
		{
			yield break;
		}
		this.m_StartCardFlow = true;
		yield return base.StartCoroutine(this.CardFlow(card));
		this.m_StartCardFlow = false;
		yield break;
	}

	// Token: 0x060069AB RID: 27051 RVA: 0x00460047 File Offset: 0x0045E247
	private void CloseCardWindow()
	{
		this.m_InstanceCardWindow = null;
		this.PlaceCurrentPage(this.m_PageManager.Page);
	}

	// Token: 0x060069AC RID: 27052 RVA: 0x00460068 File Offset: 0x0045E268
	private IEnumerator CardFlow(SelectionPackCardScript card)
	{
		if (this.m_Done)
		{
			yield break;
		}
		GameObject go = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackCardWindow")) as GameObject;
		SceneManager.AppendSceneRoot(go);
		// The window is placed 1 unit nearer the camera than this list, so it draws in front.
		go.transform.position = new Vector3(0f, 0f, base.transform.position.z - 1f);
		ShopPackCardWindowScript wnd = go.GetComponent<ShopPackCardWindowScript>();
		wnd.SetInitData(card.m_MonsterData, ShopPackCardWindowScript.ButtonState.HIDE, ShopPackCardWindowScript.ButtonState.HIDE, ShopPackCardWindowScript.ButtonState.HIDE);
		// Polls each frame until the window reports any status.
		while (wnd.Status == ShopPackCardWindowScript.STATUS.NONE)
		{
			yield return null;
		}
		wnd.Close();
		UnityEngine.Object.Destroy(go);
		yield break;
	}

	// Token: 0x060069AD RID: 27053 RVA: 0x00460084 File Offset: 0x0045E284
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

	// Token: 0x060069AE RID: 27054 RVA: 0x004600BC File Offset: 0x0045E2BC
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
		// Returns null, not an empty array, when nothing is held; GetHoldNames does the same.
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

	// Token: 0x060069AF RID: 27055 RVA: 0x00460140 File Offset: 0x0045E340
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
			return MLTable.GetString(0x50A);
		}
	}

	// Token: 0x060069B0 RID: 27056 RVA: 0x00460194 File Offset: 0x0045E394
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
				// A missing rarity text or name becomes empty, so each entry is the rarity label
				// followed by the name.
				if ((rarityText = this.RarityText(monsterData.rarity)) == null)
				{
					rarityText = string.Empty;
				}
				string monsterName;
				if ((monsterName = AppGlobal.GetMonsterAwakeName(monster)) == null)
				{
					monsterName = string.Empty;
				}
				names[j] = rarityText + monsterName;
			}
		}
		return names;
	}

	// Token: 0x060069B1 RID: 27057 RVA: 0x0046027A File Offset: 0x0045E47A
	private void CardChecked(SelectionPackCardScript card)
	{
		// m_Index is the card's position in the full card array, so holds survive page changes.
		this.m_CheckedCards[card.m_Index] = card.Hold;
		if (this.m_CheckedCallback != null)
		{
			this.m_CheckedCallback(card);
		}
	}

	// Token: 0x04008A7F RID: 35455
	protected GameObject m_InstanceCardWindow;

	// Token: 0x04008A80 RID: 35456
	protected SIM_ShopPackGachaSelectionExec.Array[] m_CardData;

	// Token: 0x04008A81 RID: 35457
	public GameObject[] m_AttachPoints;

	// Token: 0x04008A82 RID: 35458
	public UIButton m_PageLeft;

	// Token: 0x04008A83 RID: 35459
	public UIButton m_PageRight;

	// Token: 0x04008A84 RID: 35460
	protected CSelectionPackMonsterPageManager m_PageManager = new CSelectionPackMonsterPageManager();

	// Token: 0x04008A85 RID: 35461
	private List<GameObject> m_InstancedCards = new List<GameObject>();

	// Token: 0x04008A86 RID: 35462
	protected bool[] m_CheckedCards;

	// Token: 0x04008A87 RID: 35463
	protected Action<SelectionPackCardScript> m_CheckedCallback;

	// Token: 0x04008A88 RID: 35464
	protected bool m_Done;

	// Token: 0x04008A89 RID: 35465
	private bool m_StartCardFlow;
}
