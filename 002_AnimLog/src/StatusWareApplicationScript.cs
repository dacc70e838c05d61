using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the item storage screen. Keeps the equipment rows checked for sale, keyed by the row's
/// index (CNetActplayItemSellRequest sends their uniq_ids), and the colours of the rows' names.
/// </summary>
public class StatusWareApplicationScript : MonoBehaviour
{
	public static Color s_EnableColor	= Color.white;						// 通常
	public static Color s_DisableColor	= new Color( 0.7f, 0.7f, 0.7f, 1f );	// 装備できない
	public static Color s_SelectColor	= Color.yellow;						// 詳細表示中

	// 売却するアイテム (行の番号 → アイテム)
	public Dictionary< int, SIM_ItemList > m_SelectItemDic = new Dictionary< int, SIM_ItemList >();

	/*========================================================================*/
	/// <summary>
	/// 売却するアイテムに追加
	/// </summary>
	public void AppendSelectItem( int index, SIM_ItemList item_list )
	{
		m_SelectItemDic[ index ] = item_list;
	}
	/// <summary>
	/// 売却するアイテムから削除
	/// </summary>
	public void RemoveSelectItem( int index )
	{
		m_SelectItemDic.Remove( index );
	}
}
