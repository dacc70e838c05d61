/*
 * Holds one page's card list, with page sizes of 24 for small cards and 12 for large cards.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopCollectionPage
{
	// 1ページに表示する数 s は小カード表示、l は大カード表示
	public static int						PAGE_NUM_S = 24;
	public static int						PAGE_NUM_L = 12;
	
	// カードリスト
	public List<SIM_ShopPackGachaList.SIM_GachaListMonster> m_CardList = new List<SIM_ShopPackGachaList.SIM_GachaListMonster>();
}
