/// <summary>
/// A monster's auction state merged into the lineup card: the auction it is in (-1 when not
/// listed), how many bids it has and the player's own bid state.
/// </summary>
public class SIM_AuctionInfoMerge
{
	/// <summary>
	/// The player's part in the auction (bid_state).
	/// </summary>
	public enum AUCTION_STATE
	{
		NONE,		// 参加していない
		JOIN,		// 入札に参加している
	}

	public long		auction_id = -1;	// オークションID (-1:未出品)
	public int		bid_num;			// 入札数
	public int		bid_price;			// the current price
	public byte		bid_state;			// 入札状態 (AUCTION_STATE)
}
