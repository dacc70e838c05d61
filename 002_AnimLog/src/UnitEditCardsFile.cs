/*
 * Lays out card buttons in rows inside unit-edit scroll lists and splits card lists into pages.
 * The public Long and Short entry points only fix the row geometry (left edge and cards per row)
 * and pass it to one core layout routine per list. That routine reuses a cached button or creates
 * one through the caller's callbacks, packs buttons into row containers and adds each row to the
 * UIScrollList. CalcPageInfo applies the same slot rules in advance: a size-1 monster takes two
 * slots and any other card takes one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using CommanderData = ServerDataDefine.CommanderData;
using MonsterListDisplayState = UnitFormationEditor.MonsterListDisplayState;

public class UnitEditCardsFile
{
	#region long
	public static void SetScrollListLong(
		UIScrollList commanderScrollList,
		UIScrollList monsterScrollList,
		List<UnitEditCommonDefine.CardData> commanderCardList,
		List<UnitEditCommonDefine.CardData> monsterCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		int commanderCardStart,
		int commanderCardNum,
		int monsterCardStart,
		int monsterCardNum
	)
	{
		// Long geometry: slots are 108 apart, so slot 1 is at -486 + 108 = -378 and slot 8 at 378,
		// centring the row on 0. WidthCardNum must stay equal to the one in
		// calcCardNumOfCardListLong, or pages will not line up with rows.
		const float LeftPosition = -486.0f;
		const int WidthCardNum = 8;

		setScrollList(
			commanderScrollList,
			monsterScrollList,
			commanderCardList,
			monsterCardList,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			LeftPosition,
			WidthCardNum,
			commanderCardStart,
			commanderCardNum,
			monsterCardStart,
			monsterCardNum
		);
	}
	#endregion

	#region short
	public static void SetScrollListShort(
		UIScrollList commanderScrollList,
		UIScrollList monsterScrollList,
		List<UnitEditCommonDefine.CardData> commanderCardList,
		List<UnitEditCommonDefine.CardData> monsterCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		int commanderCardStart,
		int commanderCardNum,
		int monsterCardStart,
		int monsterCardNum
	)
	{
		// Short geometry: slots run from -270 + 108 = -162 to -270 + 432 = 162. Keep WidthCardNum
		// equal to the one in calcCardNumOfCardListShort.
		const float LeftPosition = -270.0f;
		const int WidthCardNum = 4;

		setScrollList(
			commanderScrollList,
			monsterScrollList,
			commanderCardList,
			monsterCardList,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			LeftPosition,
			WidthCardNum,
			commanderCardStart,
			commanderCardNum,
			monsterCardStart,
			monsterCardNum
		);
	}
	#endregion

	#region
	/// <summary>
	/// Fills the commander list first and then the monster list. Each list gets its own prefab and
	/// start/count, but both share the geometry and the callbacks.
	/// </summary>
	private static void setScrollList(
		UIScrollList commanderScrollList,
		UIScrollList monsterScrollList,
		List<UnitEditCommonDefine.CardData> commanderCardList,
		List<UnitEditCommonDefine.CardData> monsterCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		float leftPosition,
		int widthCardNum,
		int commanderCardStart,
		int commanderCardNum,
		int monsterCardStart,
		int monsterCardNum
	)
	{
		setScrollList(
			commanderScrollList,
			commanderCardList,
			UnitEditApplicationScript.CommanderCardPrefab,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			leftPosition,
			widthCardNum,
			commanderCardStart,
			commanderCardNum
		);

		setScrollList(
			monsterScrollList,
			monsterCardList,
			UnitEditApplicationScript.MonsterCardPrefab,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			leftPosition,
			widthCardNum,
			monsterCardStart,
			monsterCardNum
		);
	}
	#endregion

	#region long
	public static void SetScrollListMonsterLong(
		UIScrollList monsterScrollList,
		List<UnitEditCommonDefine.CardData> monsterCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		int monsterCardStart,
		int monsterCardNum
	)
	{
		const float LeftPosition = -486.0f;
		const int WidthCardNum = 8;

		setScrollListMonster(
			monsterScrollList,
			monsterCardList,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			LeftPosition,
			WidthCardNum,
			monsterCardStart,
			monsterCardNum
		);
	}
	#endregion

	#region short
	public static void SetScrollListMonsterShort(
		UIScrollList monsterScrollList,
		List<UnitEditCommonDefine.CardData> monsterCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		int monsterCardStart,
		int monsterCardNum
	)
	{
		const float LeftPosition = -270.0f;
		const int WidthCardNum = 4;

		setScrollListMonster(
			monsterScrollList,
			monsterCardList,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			LeftPosition,
			WidthCardNum,
			monsterCardStart,
			monsterCardNum
		);
	}
	#endregion

	#region
	private static void setScrollListMonster(
		UIScrollList monsterScrollList,
		List<UnitEditCommonDefine.CardData> monsterCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		float leftPosition,
		int widthCardNum,
		int monsterCardStart,
		int monsterCardNum
	)
	{
		setScrollList(
			monsterScrollList,
			monsterCardList,
			UnitEditApplicationScript.MonsterCardPrefab,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			leftPosition,
			widthCardNum,
			monsterCardStart,
			monsterCardNum
		);
	}
	#endregion


	#region long
	public static void SetScrollListCommanderLong(
		UIScrollList commanderScrollList,
		List<UnitEditCommonDefine.CardData> commanderCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		int commanderCardStart,
		int commanderCardNum
	)
	{
		const float LeftPosition = -486.0f;
		const int WidthCardNum = 8;

		setScrollListCommander(
			commanderScrollList,
			commanderCardList,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			LeftPosition,
			WidthCardNum,
			commanderCardStart,
			commanderCardNum
		);
	}
	#endregion

	#region short
	public static void SetScrollListCommanderShort(
		UIScrollList commanderScrollList,
		List<UnitEditCommonDefine.CardData> commanderCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		int commanderCardStart,
		int commanderCardNum
	)
	{
		const float LeftPosition = -270.0f;
		const int WidthCardNum = 4;

		setScrollListCommander(
			commanderScrollList,
			commanderCardList,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			LeftPosition,
			WidthCardNum,
			commanderCardStart,
			commanderCardNum
		);
	}
	#endregion

	#region
	private static void setScrollListCommander(
		UIScrollList commanderScrollList,
		List<UnitEditCommonDefine.CardData> commanderCardList,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		float leftPosition,
		int widthCardNum,
		int commanderCardStart,
		int commanderCardNum
	)
	{
		setScrollList(
			commanderScrollList,
			commanderCardList,
			UnitEditApplicationScript.CommanderCardPrefab,
			getCacheCardButtonFunc,
			instantiateCardButtonFunc,
			setCardOptionAction,
			leftPosition,
			widthCardNum,
			commanderCardStart,
			commanderCardNum
		);
	}
	#endregion

	#region
	/// <summary>
	/// Walks cardList from cardStart to cardStart + cardNum, clamped to the list length, so a start
	/// at or past the end adds nothing. widthCount counts the slots used in the current row. A row
	/// container is created at the first card of a row and added to scrollList when the row is full
	/// or the loop ends.
	/// </summary>
	private static void setScrollList(
		UIScrollList scrollList,
		List<UnitEditCommonDefine.CardData> cardList,
		GameObject cardPrefab,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> getCacheCardButtonFunc,
		Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc,
		Action<GameObject> setCardOptionAction,
		float leftPosition,
		int widthCardNum,
		int cardStart,
		int cardNum
	)
	{
		var widthCount = 0;
		GameObject container = null;

		int stop = ((cardStart + cardNum) < cardList.Count) ? (cardStart + cardNum) : cardList.Count;

		for (int i = cardStart; i < stop; i++)
		{
			var cardData = cardList[i];

			// A cached button may still sit under another parent, so it is detached and moved to
			// the origin before it is placed again.
			GameObject cacheCardButton = getCacheCardButtonFunc(cardPrefab, cardData);
			if (cacheCardButton == null)
			{
				cacheCardButton = instantiateCardButtonFunc(cardPrefab, cardData);
			}
			else
			{
				cacheCardButton.transform.parent = null;
				cacheCardButton.transform.position = Vector3.zero;
			}

			if (setCardOptionAction != null)
			{
				//オプションウィンドウの処理だよ
				setCardOptionAction(cacheCardButton);
			}

			if (widthCount == 0)
			{
				container = instantiateListItemContainer();
			}

			// Commander cards, which have no MonsterData, always take one slot.
			bool isDoubleCell = false;
			if (cardData.MonsterData != null)
			{
				var monster = AppGlobal.GetMonster(cardData.MonsterData.GetMonsterId());
				isDoubleCell = (monster.size == 1);
			}

			if (isDoubleCell)
			{
				// A two-slot card that does not fit closes the current row. For example,
				// widthCount 7 of 8 becomes 9, so the row is added with its last slot empty and
				// the card takes slots 1 and 2 of a new container.
				widthCount += 2;
				if (widthCount > widthCardNum)
				{
					scrollList.AddItem(container);
					resetClippingRect(container);
					container = instantiateListItemContainer();
					widthCount = 2;
				}

				// Centres the card between its two slots. With the long geometry and widthCount 2,
				// x = -486 + 108 + 54 = -324, which is halfway between -378 and -270.
				var xPosition = leftPosition + ((widthCount - 1) * 108.0f) + 54.0f;
				cacheCardButton.transform.position = new Vector3(xPosition, 0.0f, 0.0f);
			}
			else
			{
				widthCount++;
				var xPosition = leftPosition + (widthCount * 108.0f);
				cacheCardButton.transform.position = new Vector3(xPosition, 0.0f, 0.0f);
			}

			cacheCardButton.transform.parent = container.transform;

			// Once a row is exactly full, widthCount goes back to 0, so the next card creates a
			// new container.
			if (widthCount >= widthCardNum)
			{
				scrollList.AddItem(container);
				resetClippingRect(container);
				widthCount = 0;
			}
		}

		// Adds a partly filled last row. An empty range never made a container, so nothing is
		// added.
		if (widthCount != 0)
		{
			scrollList.AddItem(container);
			resetClippingRect(container);
		}
	}
	#endregion

	private static GameObject instantiateListItemContainer()
	{
		var obj = new GameObject("List Item Container");
		obj.AddComponent<UIListItemContainer>();
		return obj;
	}

	/// <summary>
	/// Assigns ClippingRect its own value right after AddItem. The value does not change, so any
	/// effect comes from the property's setter.
	/// </summary>
	private static void resetClippingRect(GameObject gameObject)
	{
		var container = gameObject.GetComponent<UIListItemContainer>();
		container.ClippingRect = container.ClippingRect;
	}

	/// <summary>
	/// One page: the list index of its first card and how many cards it holds.
	/// </summary>
	private class PageInfo
	{
		public PageInfo(int start, int num)
		{
			Start = start;
			Num = num;
		}

		public int Start { get; private set; }

		public int Num { get; private set; }
	}

	/// <summary>
	/// Moves pageIndex by addition and wraps it once, not by modulo. With 3 pages, index 2 + 1
	/// gives 0 and index 0 - 1 gives 2; any result below 0 goes to the last page and any result at
	/// or past pageNum goes to the first. listIndex and cardNum then receive the chosen page's
	/// Start and Num, which match the start/count arguments of the layout methods.
	/// </summary>
	public static void CalcPageInfo(
		ref int pageNum,
		ref int pageIndex,
		ref int listIndex,
		ref int cardNum,
		List<UnitEditCommonDefine.CardData> cardList,
		int addition,
		bool shortList
	)
	{
		var pageList = calcPageInfo(cardList, shortList);

		if (pageList.Count > 0)
		{
			pageNum = pageList.Count;
			pageIndex += addition;

			if (pageIndex < 0)
			{
				pageIndex = pageNum - 1;
			}
			if (pageIndex >= pageNum)
			{
				pageIndex = 0;
			}

			var pageInfo = pageList[pageIndex];

			listIndex = pageInfo.Start;
			cardNum = pageInfo.Num;
		}
		else
		{
			// An empty list still reports one page with index 0 and no cards.
			pageNum = 1;
			pageIndex = 0;
			listIndex = 0;
			cardNum = 0;
		}
	}

	public static void CalcPageInfo(
		ref int pageNum,
		ref int pageIndex,
		ref int listIndex,
		ref int cardNum,
		List<UnitEditCommonDefine.CardData> cardList,
		UnitEditCommonDefine.UnitEditUniqId uniqId,
		bool shortList
	)
	{
		var pageList = calcPageInfo(cardList, shortList);

		if (pageList.Count > 0)
		{
			pageNum = pageList.Count;

			var card_index = cardList.FindIndex(cardItem => cardItem.GetUniqId() == uniqId);

			// If no card matches uniqId, card_index is -1, no page contains it, and the fallback
			// below picks the last page.
			pageIndex = pageList.FindIndex(pageInfoItem => pageInfoItem.Start <= card_index && card_index < (pageInfoItem.Start + pageInfoItem.Num));

			if (pageIndex < 0)
			{
				pageIndex = pageNum - 1;
			}
			if (pageIndex >= pageNum)
			{
				pageIndex = 0;
			}

			var pageInfo = pageList[pageIndex];

			listIndex = pageInfo.Start;
			cardNum = pageInfo.Num;
		}
		else
		{
			pageNum = 1;
			pageIndex = 0;
			listIndex = 0;
			cardNum = 0;
		}
	}

	/// <summary>
	/// Cuts the list into consecutive pages until the fit count is 0, which happens once start
	/// reaches the end. An empty list gives no pages.
	/// </summary>
	private static List<PageInfo> calcPageInfo(List<UnitEditCommonDefine.CardData> cardList, bool shortList)
	{
		var pageInfoList = new List<PageInfo>();

		var start = 0;

		if (shortList)
		{
			while (true)
			{
				var cardNumOfCardList = calcCardNumOfCardListShort(cardList, start);
				if (cardNumOfCardList <= 0)
				{
					break;
				}

				pageInfoList.Add(new PageInfo(start, cardNumOfCardList));

				start += cardNumOfCardList;
			}
		}
		else
		{
			while (true)
			{
				var cardNumOfCardList = calcCardNumOfCardListLong(cardList, start);
				if (cardNumOfCardList <= 0)
				{
					break;
				}

				pageInfoList.Add(new PageInfo(start, cardNumOfCardList));

				start += cardNumOfCardList;
			}
		}

		return pageInfoList;
	}

	private static int calcCardNumOfCardListLong(List<UnitEditCommonDefine.CardData> cardList, int cardStart)
	{
		const int CardMax = 48;
		const int WidthCardNum = 8;

		return calcCardNumOfCardList(cardList, cardStart, CardMax, WidthCardNum);
	}

	private static int calcCardNumOfCardListShort(List<UnitEditCommonDefine.CardData> cardList, int cardStart)
	{
		const int CardMax = 24;
		const int WidthCardNum = 4;

		return calcCardNumOfCardList(cardList, cardStart, CardMax, WidthCardNum);
	}

	/// <summary>
	/// Counts how many cards from cardStart fit into cardMax slots, using the layout's slot rule.
	/// Long pages have 48 slots (6 rows of 8) and short pages have 24 (6 rows of 4). widthCount is
	/// the number of slots used across rows.
	/// </summary>
	private static int calcCardNumOfCardList(
		List<UnitEditCommonDefine.CardData> cardList,
		int cardStart,
		int cardMax,
		int widthCardNum
	)
	{
		var cardIndex = 0;
		var widthCount = 0;

		int stop = cardList.Count;

		for (int i = cardStart; i < stop; i++)
		{
			var cardData = cardList[i];

			bool isDoubleCell = false;
			if (cardData.MonsterData != null)
			{
				var monster = AppGlobal.GetMonster(cardData.MonsterData.GetMonsterId());
				isDoubleCell = (monster.size == 1);
			}

			if (isDoubleCell)
			{
				// When only the last slot of a row is free, a two-slot card skips that slot and
				// costs 3 slots instead of 2, just as setScrollList starts a new row for it.
				if (widthCount % widthCardNum == (widthCardNum - 1))
				{
					widthCount += 3;
				}
				else
				{
					widthCount += 2;
				}

				// A two-slot card that overruns the page is left for the next page. On a long
				// page, at 46 slots used it reaches 48 and counts; at 47 it costs 3, reaches 50
				// and does not count.
				if (widthCount <= cardMax)
				{
					cardIndex++;
				}
			}
			else
			{
				widthCount++;

				cardIndex++;
			}

			if (widthCount >= cardMax)
			{
				break;
			}
		}

		return cardIndex;
	}
}
