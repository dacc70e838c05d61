/*
 * Keeps pages of indexes into a shared card array, with a cursor made of a page number and a
 * position within that page. Next and Before move the position and roll onto the neighbouring page
 * at either end. Pages wrap around, so stepping past the last card of the last page reaches the
 * first card of the first page.
 */
using System;
using System.Collections.Generic;

public class CSelectionPackMonsterPageManager
{
	public SIM_Monster GetMonster(int indexInPage)
	{
		// CurrentPage holds positions into m_List rather than monsters, so the position on the
		// page is mapped to an array entry first.
		int index = this.CurrentPage[indexInPage];
		return this.m_List[index].monster;
	}

	public List<int> CurrentPage
	{
		get
		{
			return this.m_Pages[this.m_Page];
		}
	}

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

	public int Page
	{
		get
		{
			return this.m_Page;
		}
		set
		{
			// Adding Count before the modulo lets -1 wrap to the last page; with 3 pages, -1
			// becomes 2.
			this.m_Page = (value + this.m_Pages.Count) % this.m_Pages.Count;
		}
	}

	public void NextPage()
	{
		this.m_Page++;
		this.m_Page %= this.m_Pages.Count;
		this.m_Index = 0;
	}

	public void BeforePage()
	{
		this.m_Page--;
		this.m_Page += this.m_Pages.Count;
		this.m_Page %= this.m_Pages.Count;
		// Moving back lands on the last card of the new page, so Before continues from the end of
		// that page.
		this.m_Index = this.CurrentPage.Count - 1;
	}

	public void Next()
	{
		this.m_Index++;
		if (this.m_Index >= this.CurrentPage.Count)
		{
			this.NextPage();
		}
	}

	public void Before()
	{
		this.m_Index--;
		if (this.m_Index < 0)
		{
			this.BeforePage();
		}
	}

	public SIM_Monster GetCurrentMonster()
	{
		return this.GetMonster(this.m_Index);
	}

	public void Clear()
	{
		this.m_Pages.Clear();
		this.m_List = null;
		this.m_Page = 0;
		this.m_Index = 0;
	}

	public SIM_ShopPackGachaSelectionExec.Array[] m_List;

	public List<List<int>> m_Pages = new List<List<int>>();

	protected int m_Index;

	protected int m_Page;
}
