using UnityEngine;

/// <summary>
/// The bid panel of a lineup row (auction top and the player's bids): the lot's price and bids, and the action of its
/// button.
/// </summary>
public class AuctionBidInfoBidScript : MonoBehaviour
{
	public UIButton		m_Button = null;		// the bid button, which calls Tap
	public SpriteText	m_PriceText = null;		// the current price
	public SpriteText	m_BidNumText = null;	// the bids so far

	protected SIM_Monster			m_Monster = null;
	protected SIM_AuctionInfoMerge	m_AuctionInfo = null;
	protected System.Action			m_ButtonTapped = null;

	public void Init(SIM_Monster monster, SIM_AuctionInfoMerge auction_merge, System.Action buttonTapped)
	{
		m_Monster      = monster;
		m_AuctionInfo  = auction_merge;
		m_ButtonTapped = buttonTapped;

		m_PriceText.Text  = auction_merge.bid_price.ToString();
		m_BidNumText.Text = auction_merge.bid_num.ToString();
	}

	// ボタンCallback.
	void Tap()
	{
		if (m_ButtonTapped != null) {
			m_ButtonTapped();
		}
	}
}
