using System;
using System.Collections.Generic;

// Token: 0x02000A64 RID: 2660
public class CSelectionPackMonsterPageManager
{
	// Token: 0x0600698F RID: 27023 RVA: 0x0045FA30 File Offset: 0x0045DC30
	public SIM_Monster GetMonster(int indexInPage)
	{
		// Indices in a page point into m_List, not into the card position on screen.
		int index = this.CurrentPage[indexInPage];
		return this.m_List[index].monster;
	}

	// Token: 0x170009B5 RID: 2485
	// (get) Token: 0x06006990 RID: 27024 RVA: 0x0045FA54 File Offset: 0x0045DC54
	public List<int> CurrentPage
	{
		get
		{
			return this.m_Pages[this.m_Page];
		}
	}

	// Token: 0x170009B6 RID: 2486
	// (get) Token: 0x06006991 RID: 27025 RVA: 0x0045FA67 File Offset: 0x0045DC67
	// (set) Token: 0x06006992 RID: 27026 RVA: 0x0045FA6F File Offset: 0x0045DC6F
	public int Index
	{
		get
		{
			return this.m_Index;
		}
		set
		{
			this.m_Index = value;
		}
	}

	// Token: 0x170009B7 RID: 2487
	// (get) Token: 0x06006993 RID: 27027 RVA: 0x0045FA78 File Offset: 0x0045DC78
	// (set) Token: 0x06006994 RID: 27028 RVA: 0x0045FA8E File Offset: 0x0045DC8E
	public int Page
	{
		get
		{
			return this.m_Page;
		}
		set
		{
			// Wraps in both directions; e.g. with 3 pages, -1 becomes 2 and 3 becomes 0. Zero
			// pages would divide by zero.
			this.m_Page = (value + this.m_Pages.Count) % this.m_Pages.Count;
		}
	}

	// Token: 0x06006995 RID: 27029 RVA: 0x0045FAB4 File Offset: 0x0045DCB4
	public void NextPage()
	{
		this.m_Page++;
		this.m_Page %= this.m_Pages.Count;
		this.m_Index = 0;
	}

	// Token: 0x06006996 RID: 27030 RVA: 0x0045FAE1 File Offset: 0x0045DCE1
	public void BeforePage()
	{
		// Adding the count before the modulo keeps the result non-negative, since C# % keeps the
		// sign.
		this.m_Page--;
		this.m_Page += this.m_Pages.Count;
		this.m_Page %= this.m_Pages.Count;
		// Moving back lands on the last card of the previous page.
		this.m_Index = this.CurrentPage.Count - 1;
	}

	// Token: 0x06006997 RID: 27031 RVA: 0x0045FB1D File Offset: 0x0045DD1D
	public void Next()
	{
		// Stepping past the end of a page moves to the first card of the next page, wrapping after
		// the last page.
		this.m_Index++;
		if (this.m_Index >= this.CurrentPage.Count)
		{
			this.NextPage();
		}
	}

	// Token: 0x06006998 RID: 27032 RVA: 0x0045FB46 File Offset: 0x0045DD46
	public void Before()
	{
		this.m_Index--;
		if (this.m_Index < 0)
		{
			this.BeforePage();
		}
	}

	// Token: 0x06006999 RID: 27033 RVA: 0x0045FB62 File Offset: 0x0045DD62
	public SIM_Monster GetCurrentMonster()
	{
		return this.GetMonster(this.m_Index);
	}

	// Token: 0x0600699A RID: 27034 RVA: 0x0045FB70 File Offset: 0x0045DD70
	public void Clear()
	{
		this.m_Pages.Clear();
		this.m_List = null;
		this.m_Page = 0;
		this.m_Index = 0;
	}

	// Token: 0x04008A76 RID: 35446
	public SIM_ShopPackGachaSelectionExec.Array[] m_List;

	// Token: 0x04008A77 RID: 35447
	public List<List<int>> m_Pages = new List<List<int>>();

	// Token: 0x04008A78 RID: 35448
	protected int m_Index;

	// Token: 0x04008A79 RID: 35449
	protected int m_Page;
}
