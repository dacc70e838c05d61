using System.Collections;
using System.Collections.Generic;
using Auction;
using UnityEngine;

/// <summary>
/// The auction house scene ("AuctionTop", from the other menu): its lineup rows
/// (AuctionLineupCardScript) in the mode it shows, each request through AuctionNetAccessScript.
/// TOP lists the lots up for bids and a row's bid button bids the price typed in m_PriceField;
/// BID lists the lots the player bid on; SELL lists the player's monsters, and a row's sell button
/// asks the fee of a sale at the typed start price and, once the player agrees, puts the monster
/// up for sale. The server refuses a bid under the current price.
/// </summary>
[AddComponentMenu("")]
public class AuctionApplicationScript : MonoBehaviour
{
	public enum MODE
	{
		TOP,	// 出品一覧
		BID,	// 入札中の一覧
		SELL,	// 出品する自分のモンスター
	}

	// 現在のモード. Static, so the rows read it without a link to the scene root.
	public static MODE m_Mode = MODE.TOP;

	public AuctionNetAccessScript	m_NetAccess;
	public AuctionCardPrefabs		m_CardPrefabs;
	public GameObject				m_LineupCardPrefab;
	public UIScrollList				m_ScrollList;
	// The price typed: a bid, or the start price of a sale.
	public UITextField				m_PriceField;

	// Set while a request or the fee window is out; taps wait for it.
	private bool		m_Busy = false;
	private GameObject	m_FeeWindow;
	// The monster being put up for sale, and its start price.
	private int			m_SellUid;
	private int			m_SellPrice;

	void Start()
	{
		m_Mode = MODE.TOP;
		run(requestList());
	}

	private void run(IEnumerator routine)
	{
		if (m_Busy)
		{
			return;
		}
		m_Busy = true;
		StartCoroutine(runThenFree(routine));
	}

	private IEnumerator runThenFree(IEnumerator routine)
	{
		yield return StartCoroutine(routine);
		m_Busy = false;
	}

	private int typedPrice()
	{
		int price;
		return int.TryParse(m_PriceField.Text, out price) ? price : 0;
	}

	// The rows of the current mode, from the server; a failed list leaves the rows as they were.
	private IEnumerator requestList()
	{
		if (m_Mode == MODE.SELL)
		{
			SimAuctionUserMonsterResponse mine = new SimAuctionUserMonsterResponse();
			CNetRequest request = new CNetRequest((dlgt) => SimAuctionUserMonster.callDelegate(true, dlgt), mine.Parse);
			yield return StartCoroutine(m_NetAccess.Access(request));
			if (request.res_code == ServerConst.COMPLETE_CODE)
			{
				clearList();
				for (int i = 0; i < mine.monsters.Length; i++)
				{
					SIM_Monster monster = mine.monsters[i];
					addRow(monster, mine.auctions[i], () => sell(monster));
				}
			}
		}
		else
		{
			SimAuctionBiddingListResponse lots = new SimAuctionBiddingListResponse();
			CNetRequest request = m_Mode == MODE.TOP
				? new CNetRequest((dlgt) => SimAuctionMonsterSellList.callDelegate(true, dlgt), lots.Parse)
				: new CNetRequest((dlgt) => SimAuctionBiddingList.callDelegate(true, dlgt), lots.Parse);
			yield return StartCoroutine(m_NetAccess.Access(request));
			if (request.res_code == ServerConst.COMPLETE_CODE)
			{
				clearList();
				foreach (SIM_AuctionBiddingList.BidMonster lot in lots.data.bid_monsters)
				{
					SIM_AuctionInfoMerge merge = new SIM_AuctionInfoMerge();
					merge.auction_id = lot.auction_id;
					merge.bid_num = lot.bid_num;
					merge.bid_price = lot.bid_price;
					int auctionId = lot.auction_id;
					addRow(lot.monster, merge, () => run(bid(auctionId, typedPrice())));
				}
			}
		}
	}

	private void clearList()
	{
		m_ScrollList.ClearList(true);
	}

	private void addRow(SIM_Monster monster, SIM_AuctionInfoMerge merge, System.Action buttonTapped)
	{
		GameObject obj = Instantiate(m_LineupCardPrefab) as GameObject;
		// The card's detail window is not opened from here.
		obj.GetComponent<AuctionLineupCardScript>().Init(m_CardPrefabs, monster, merge, null, buttonTapped);
		m_ScrollList.AddItem(obj);
	}

	// A refused bid leaves the lot as it was; an accepted one shows its new price.
	private IEnumerator bid(int auctionId, int price)
	{
		CNetRequest request = new CNetRequest((dlgt) => SimAuctionBid.callDelegate(true, dlgt, auctionId, price), null);
		yield return StartCoroutine(m_NetAccess.Access(request));
		if (request.res_code == ServerConst.COMPLETE_CODE)
		{
			yield return StartCoroutine(requestList());
		}
	}

	// The fee of the sale at the typed price, shown in a window whose OK puts the monster up.
	private void sell(SIM_Monster monster)
	{
		if (m_Busy || m_FeeWindow != null)
		{
			return;
		}
		m_SellUid = (int)monster.uniqData.u_id;
		m_SellPrice = typedPrice();
		run(askFee(m_SellPrice));
	}

	private IEnumerator askFee(int price)
	{
		SIM_AuctionCommissionFee fee = new SIM_AuctionCommissionFee();
		CNetRequest request = new CNetRequest((dlgt) => SimAuctionCommissionFee.callDelegate(true, dlgt, price),
			(dict) => { fee.fee = System.Convert.ToInt32(dict["fee"]); });
		yield return StartCoroutine(m_NetAccess.Access(request));
		if (request.res_code != ServerConst.COMPLETE_CODE)
		{
			yield break;
		}

		m_FeeWindow = Instantiate(ResourceManager.Load("Window/GenericWindow")) as GameObject;
		m_FeeWindow.transform.parent = transform;
		m_FeeWindow.transform.position = transform.position;
		m_FeeWindow.transform.Translate(0.0f, 0.0f, -2.0f);
		GenericWindow window = m_FeeWindow.GetComponent<GenericWindow>();
		window.m_WindowSize = new Vector2(552, 330);
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		window.m_IsCloseButton = false;
		window.m_Text = fee.fee.ToString();
		UIButton ok = m_FeeWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
		ok.scriptWithMethodToInvoke = this;
		ok.methodToInvoke = "TapSellOk";
		UIButton cancel = m_FeeWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
		cancel.scriptWithMethodToInvoke = this;
		cancel.methodToInvoke = "TapSellCancel";
	}

	private void TapSellOk()
	{
		closeFeeWindow();
		run(coSell());
	}

	private void TapSellCancel()
	{
		closeFeeWindow();
	}

	private void closeFeeWindow()
	{
		Destroy(m_FeeWindow);
		m_FeeWindow = null;
	}

	// Once the monster is up for sale, the lots are listed with it.
	private IEnumerator coSell()
	{
		CNetRequest request = new CNetRequest((dlgt) => SimAuctionSell.callDelegate(true, dlgt, m_SellUid, m_SellPrice), null);
		yield return StartCoroutine(m_NetAccess.Access(request));
		if (request.res_code == ServerConst.COMPLETE_CODE)
		{
			m_Mode = MODE.TOP;
			yield return StartCoroutine(requestList());
		}
	}

	private void TapTop()
	{
		m_Mode = MODE.TOP;
		run(requestList());
	}

	private void TapBid()
	{
		m_Mode = MODE.BID;
		run(requestList());
	}

	private void TapSell()
	{
		m_Mode = MODE.SELL;
		run(requestList());
	}
}
