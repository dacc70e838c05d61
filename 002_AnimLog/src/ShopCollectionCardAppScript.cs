using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cards of the collection scene: the obtained-card list split into pages of
/// ShopCollectionPage.PAGE_NUM_S cards (the small card view).
/// </summary>
public class ShopCollectionCardAppScript : MonoBehaviour
{
	// ページリスト
	protected List<ShopCollectionPage> m_PageList = new List<ShopCollectionPage>();

	/// <summary>
	/// 初期化: the list from the server, in its order; the last page holds what is left.
	/// </summary>
	public void Init(SIM_ShopPackGachaList list)
	{
		m_PageList.Clear();

		ShopCollectionPage page = null;
		for (int i = 0; i < list.monsters.Length; i++)
		{
			if (page == null || page.m_CardList.Count >= ShopCollectionPage.PAGE_NUM_S)
			{
				page = new ShopCollectionPage();
				m_PageList.Add(page);
			}
			page.m_CardList.Add(list.monsters[i]);
		}
	}
}
