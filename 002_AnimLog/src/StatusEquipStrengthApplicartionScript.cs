using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using StatusNS;

/// <summary>
/// Root of the equipment strengthening screen: lists the player's equipment (ActplayInventory.do),
/// a row each. The base item is the row dropped on the power-up slot (m_PowerupList, whose
/// BoxCollider is the drop area, shown by m_PowerupItem), the materials the rows checked, keyed by
/// the row's index; TapStrength asks in the power-up window, then
/// CNetActplayItemCombineMenuRequest sends the base's uniq_id with the materials' (finding this
/// screen as the object "Application"), the result window shows the base before and after, and the
/// equipment is listed again. The detail panel of a row or of the slot is the one item of
/// m_DetailList; the holder it is taken from is told through the delegate it gave.
/// </summary>
public class StatusEquipStrengthApplicartionScript : MonoBehaviour
{
	public GameObject m_PowerupList;					// パワーアップ素材格納ウィンドウ
	public StrengthPowerupItemScript m_PowerupItem;		// 格納したアイテムの表示
	public UIScrollList m_DetailList;					// 詳細ウィンドウのリスト
	public StatusNetAccessScript m_NetAccess;			// 一覧と強化の通信
	public UIScrollList m_ItemScrollList;				// 所持アイテムの一覧
	public GameObject m_ListItem;						// 一覧の行の元 (StrengthListScripts)
	public GameObject m_PowerupWindowPrefab;			// 強化の確認 (PowerupWindowScript)
	public GameObject m_ResultWindowPrefab;				// 強化の結果 (StatusEquipStrengthResultWindowScript)
	public SpriteText m_GoldText;						// 所持ゴールド

	private SIM_ItemList[] m_Items = new SIM_ItemList[0];
	private bool m_Lock = false;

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

	/*========================================================================*/
	void Start()
	{
		StartCoroutine( CoUpdateList() );
	}

	// The equipment from the server, a row each; the slot, the materials and the detail start empty.
	IEnumerator CoUpdateList()
	{
		CNetActplayInventoryRequest request = new CNetActplayInventoryRequest();
		yield return StartCoroutine( m_NetAccess.Access( request ) );
		if( request.IsError() )
		{
			yield break;
		}

		m_GoldText.Text = request.ResponseData.gold.ToString();
		m_Items = request.ResponseData.items;
		m_SelectItemDic.Clear();
		TapPowerup();
		m_DetailList.ClearList( true );
		m_ItemScrollList.ClearList( true );
		for( int i = 0; i < m_Items.Length; i++ )
		{
			GameObject row = Instantiate( m_ListItem ) as GameObject;
			row.SetActive( true );
			row.GetComponent< StrengthListScripts >().Set( m_Items[ i ], i );
			m_ItemScrollList.AddItem( row );
		}
	}

	/// <summary>
	/// 強化: the base in the slot with the checked materials, after the power-up window's OK.
	/// Without a base nothing happens.
	/// </summary>
	void TapStrength()
	{
		if( m_Lock || m_BaseUniqeID == 0 )
		{
			return;
		}
		StartCoroutine( CoStrength() );
	}

	IEnumerator CoStrength()
	{
		m_Lock = true;
		SIM_ItemList before = System.Array.Find( m_Items, _item => _item.uniq_id == m_BaseUniqeID );

		GameObject obj = Instantiate( m_PowerupWindowPrefab ) as GameObject;
		obj.transform.parent = transform;
		obj.transform.position = transform.position;
		PowerupWindowScript window = obj.GetComponent< PowerupWindowScript >();
		// A level a material; the rare and the strengthened among them are warned of.
		bool rarity = false;
		bool strength = false;
		foreach( SIM_ItemList item in m_SelectItemDic.Values )
		{
			rarity |= ( item.rarity >= 2 );
			strength |= ( item.level > 1 );
		}
		window.Set( m_SelectItemDic.Count, m_SelectItemDic.Count, 0, rarity, strength );
		while( window.Status == PowerupWindowScript.STATUS.NONE )
		{
			yield return null;
		}
		bool combine = ( window.Status == PowerupWindowScript.STATUS.OK );
		Destroy( obj );

		if( combine )
		{
			CNetActplayItemCombineMenuRequest request = new CNetActplayItemCombineMenuRequest();
			yield return StartCoroutine( m_NetAccess.Access( request ) );
			if( ! request.IsError() )
			{
				GameObject result = Instantiate( m_ResultWindowPrefab ) as GameObject;
				result.transform.parent = transform;
				result.transform.position = transform.position;
				StatusEquipStrengthResultWindowScript resultWindow = result.GetComponent< StatusEquipStrengthResultWindowScript >();
				resultWindow.m_StrengthBefore = before;
				resultWindow.m_StrengthAfter = request.ResponseData.base_item;
				yield return StartCoroutine( CoUpdateList() );
			}
		}

		m_Lock = false;
	}
}
