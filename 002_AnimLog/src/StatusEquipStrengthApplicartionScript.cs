using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the equipment strengthening screen: the base item dropped on the power-up slot
/// (m_PowerupList, whose BoxCollider is the drop area, shown by m_PowerupItem) and the material
/// items checked in the list, keyed by the row's index; CNetActplayItemCombineMenuRequest sends
/// the base's uniq_id with the materials'. The detail panel of a row or of the slot is the one item
/// of m_DetailList; the holder it is taken from is told through the delegate it gave.
/// </summary>
public class StatusEquipStrengthApplicartionScript : MonoBehaviour
{
	public GameObject m_PowerupList;					// パワーアップ素材格納ウィンドウ
	public StrengthPowerupItemScript m_PowerupItem;		// 格納したアイテムの表示
	public UIScrollList m_DetailList;					// 詳細ウィンドウのリスト

	public int m_BaseUniqeID = 0;						// 強化するアイテム (0:なし)
	// 素材にするアイテム (行の番号 → アイテム)
	public Dictionary< int, SIM_ItemList > m_SelectItemDic = new Dictionary< int, SIM_ItemList >();

	protected System.Action m_DlgtDetailDestroy = null;	// 詳細を表示している側への通知

	/*========================================================================*/
	/// <summary>
	/// 素材に追加
	/// </summary>
	public void AppendSelectItem( int index, SIM_ItemList item_list )
	{
		m_SelectItemDic[ index ] = item_list;
	}
	/// <summary>
	/// 素材から削除
	/// </summary>
	public void RemoveSelectItem( int index )
	{
		m_SelectItemDic.Remove( index );
	}

	/*========================================================================*/
	/// <summary>
	/// 強化するアイテムをセット
	/// </summary>
	public void SetBaseUniqeID( int uniq_id )
	{
		m_BaseUniqeID = uniq_id;
	}
	/// <summary>
	/// 強化するアイテムかどうか
	/// </summary>
	public bool CheckBaseUniqeID( int uniq_id )
	{
		return m_BaseUniqeID == uniq_id;
	}
	/// <summary>
	/// パワーアップ素材格納ウィンドウの表示を更新
	/// </summary>
	public void UpdatePowerUpItem( SIM_ItemList item_list )
	{
		ActUIUtil.SetDisp( m_PowerupItem.gameObject, true );
		m_PowerupItem.Set( item_list );
	}
	/// <summary>
	/// 切り離し: the slot is emptied; the list row of the old base sees it in its Update
	/// </summary>
	public void TapPowerup()
	{
		SetBaseUniqeID( 0 );
		ActUIUtil.SetDisp( m_PowerupItem.gameObject, false );
	}

	/*========================================================================*/
	/// <summary>
	/// 詳細ウィンドウを表示. The holder that had the panel is told first; a null detail is a holder
	/// going away, which only drops its delegate and leaves the panel as it is.
	/// </summary>
	public void UpdateDetailList( GameObject detail, System.Action dlgtDestroy )
	{
		System.Action prev = m_DlgtDetailDestroy;
		m_DlgtDetailDestroy = dlgtDestroy;
		if( detail == null )
		{
			return;
		}

		if( prev != null )
		{
			prev();
		}
		m_DetailList.ClearList( false );
		m_DetailList.AddItem( detail );
	}
	/// <summary>
	/// 詳細ウィンドウの内容が変わったので並べ直す
	/// </summary>
	public void UpdateDetailListRepositionItems()
	{
		m_DetailList.RepositionItems();
	}
}
