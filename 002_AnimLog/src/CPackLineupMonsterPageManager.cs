/*
 * Holds a cursor over pages of positions into m_List.monsters and steps it forward or back,
 * wrapping across page boundaries. m_List and m_Pages must both be filled before CurrentPage,
 * GetMonster or GetCurrentMonster is used.
 */
using System.Collections.Generic;
using UnityEngine;
using Shop;

public class CPackLineupMonsterPageManager
{
    public SIM_ShopPackGachaList m_List;

    public CPackLineupMonsterPageManager()
    {
    }

    // [0][1][2][3]
    // [4][5][6][7]
    // [8]
    protected int m_Index;
    protected int m_Page;
    public List<List<int>> m_Pages = new List<List<int>>();

    public List<int> CurrentPage
    {
        get { return m_Pages[m_Page]; }
    }

    public SIM_ShopPackGachaList.SIM_GachaListMonster GetMonster(int indexInPage)
    {
        // indexInPage selects an entry of the current page, and that entry is the position in
        // m_List.monsters.
        int _Index = CurrentPage[indexInPage];
        return m_List.monsters[_Index];
    }

    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }

    public int Page
    {
        get { return m_Page; }
        // Count is added before the modulo so that negative values wrap. With 3 pages, -1 becomes
        // 2 and 3 becomes 0. With no pages the modulo divides by zero.
        set { m_Page = (value + m_Pages.Count) % m_Pages.Count; }
    }

    public void NextPage()
    {
        ++m_Page;
        m_Page %= m_Pages.Count;

        m_Index = 0;
    }

    public void BeforePage()
    {
        --m_Page;
        m_Page += m_Pages.Count;
        m_Page %= m_Pages.Count;

        // Stepping back lands on the last card of the previous page, so Before moves smoothly
        // across the page boundary.
        m_Index = CurrentPage.Count - 1;
    }

    public void Next()
    {
        ++m_Index;
        if (m_Index >= CurrentPage.Count)
        {
            // Going past the last card of the last page wraps to page 0, index 0.
            NextPage();
        }
    }

    public void Before()
    {
        --m_Index;
        if (m_Index < 0)
        {
            BeforePage();
        }
    }

    public SIM_ShopPackGachaList.SIM_GachaListMonster GetCurrentMonster()
    {
        return GetMonster(m_Index);
    }

    public void Clear()
    {
        m_Pages.Clear();
        m_List = null;
        m_Page = 0;
        m_Index = 0;
    }
}
