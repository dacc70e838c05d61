using UnityEngine;

/// <summary>
/// The sell panel of a lineup row for a listed monster that has bids: the lot only (the row hands
/// this panel no button action).
/// </summary>
public class AuctionBidInfoSellAfterBidScript : MonoBehaviour
{
	protected SIM_Monster			m_Monster = null;
	protected SIM_AuctionInfoMerge	m_AuctionInfo = null;

	public void Init(SIM_Monster monster, SIM_AuctionInfoMerge auction_merge)
	{
		m_Monster     = monster;
		m_AuctionInfo = auction_merge;
	}
}
