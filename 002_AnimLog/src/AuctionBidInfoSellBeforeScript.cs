using UnityEngine;

/// <summary>
/// The sell panel of a lineup row for a monster not listed yet: the monster and the action of its button.
/// </summary>
public class AuctionBidInfoSellBeforeScript : MonoBehaviour
{
	public UIButton		m_Button = null;		// the sell button, which calls Tap

	protected SIM_Monster			m_Monster = null;
	protected SIM_AuctionInfoMerge	m_AuctionInfo = null;
	protected System.Action			m_ButtonTapped = null;

	public void Init(SIM_Monster monster, SIM_AuctionInfoMerge auction_merge, System.Action buttonTapped)
	{
		m_Monster      = monster;
		m_AuctionInfo  = auction_merge;
		m_ButtonTapped = buttonTapped;
	}

	// ボタンCallback.
	void Tap()
	{
		if (m_ButtonTapped != null) {
			m_ButtonTapped();
		}
	}
}
