using UnityEngine;

/// <summary>
/// The auction house scene: the mode it shows, which picks the panel of each lineup row.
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
}
