using UnityEngine;

/// <summary>
/// The prefabs of one auction lineup row, set in the scene: the mini monster card and the bid or
/// sell panel that AuctionLineupCardScript instantiates for the current auction mode.
/// </summary>
public class AuctionCardPrefabs : MonoBehaviour
{
	public GameObject m_MonsterCardPrefab = null;		// ミニモンスターカード
	public GameObject m_PrefabBid = null;				// 入札パネル（TOP / BID）
	public GameObject m_PrefabSellBefore = null;		// 出品前パネル
	public GameObject m_PrefabSellAfter = null;			// 出品後パネル（入札なし）
	public GameObject m_PrefabSellAfterBid = null;		// 出品後パネル（入札あり）
	public GameObject m_PrefabUnitSetPlane = null;		// ユニット設定中の覆い
}
