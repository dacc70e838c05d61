using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using StatusNS;

/// <summary>
/// Root of the item storage screen: lists the player's equipment (ActplayInventory.do), one row
/// each; tapping a row's name shows its detail, its check box marks it for sale. Keeps the rows
/// checked for sale, keyed by the row's index (CNetActplayItemSellRequest sends their uniq_ids,
/// finding this screen as the object "Application"); TapSell asks in the sale window and sells
/// them (ActplayItemSell.do), then lists the equipment again.
/// </summary>
public class StatusWareApplicationScript : MonoBehaviour
{
	public static Color s_EnableColor	= Color.white;						// 通常
	public static Color s_DisableColor	= new Color( 0.7f, 0.7f, 0.7f, 1f );	// 装備できない
	public static Color s_SelectColor	= Color.yellow;						// 詳細表示中

	// 売却するアイテム (行の番号 → アイテム)
	public Dictionary< int, SIM_ItemList > m_SelectItemDic = new Dictionary< int, SIM_ItemList >();

	public StatusNetAccessScript m_NetAccess = null;	// 一覧と売却の通信
	public UIScrollList m_ItemScrollList = null;		// 装備の一覧
	public ShopUIScrollList m_DetailScrollList = null;	// 詳細 (一つ)
	public ArrowSliderScript m_ArrowSlider = null;		// 詳細のスクロール
	public GameObject m_ListItemPrefab = null;			// 一覧の行 (WareListScripts)
	public GameObject m_DetailPrefab = null;			// 詳細 (DetailWareListScript)
	public GameObject m_SellWindowPrefab = null;		// 売却の確認 (WareSellWindowScript)
	public SpriteText m_GoldText = null;				// 所持ゴールド

	private int m_Gold = 0;
	private bool m_Lock = false;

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

	/*========================================================================*/
	void Start()
	{
		StartCoroutine( CoUpdateList() );
	}

	// The equipment from the server, a row each; the sale selection and the detail start empty.
	IEnumerator CoUpdateList()
	{
		CNetActplayInventoryRequest request = new CNetActplayInventoryRequest();
		yield return StartCoroutine( m_NetAccess.Access( request ) );
		if( request.IsError() )
		{
			yield break;
		}

		m_Gold = request.ResponseData.gold;
		m_GoldText.Text = m_Gold.ToString();
		m_SelectItemDic.Clear();
		m_DetailScrollList.ClearList( true );
		m_ItemScrollList.ClearList( true );
		SIM_ItemList[] items = request.ResponseData.items;
		for( int i = 0; i < items.Length; i++ )
		{
			GameObject row = Instantiate( m_ListItemPrefab ) as GameObject;
			WareListScripts script = row.GetComponent< WareListScripts >();
			script.m_ApplicationObj = gameObject;
			script.m_ScrollList = m_DetailScrollList;
			script.m_ArrowSlider = m_ArrowSlider;
			script.m_DetailObj = m_DetailPrefab;
			script.Set( items[ i ], i );
			m_ItemScrollList.AddItem( row );
		}
	}

	/// <summary>
	/// 売却: the checked items, after the sale window's OK. Nothing checked, nothing happens.
	/// </summary>
	void TapSell()
	{
		if( m_Lock || m_SelectItemDic.Count == 0 )
		{
			return;
		}
		StartCoroutine( CoSell() );
	}

	IEnumerator CoSell()
	{
		m_Lock = true;

		GameObject obj = Instantiate( m_SellWindowPrefab ) as GameObject;
		obj.transform.parent = transform;
		obj.transform.position = transform.position;
		WareSellWindowScript window = obj.GetComponent< WareSellWindowScript >();
		// The rare and the strengthened among them are warned of; the gold they bring is known
		// once sold.
		bool rarity = false;
		bool strength = false;
		foreach( SIM_ItemList item in m_SelectItemDic.Values )
		{
			rarity |= ( item.rarity >= 2 );
			strength |= ( item.level > 1 );
		}
		// The window's texts are the language table's (rows 2442 to 2445, the count and the gold in
		// their placeholders); a table without them leaves the window blank.
		if( MLTable.GetString( 2443 ).Contains( "｛数値｝" ) )
		{
			window.Set( m_SelectItemDic.Count, m_Gold, 0, rarity, strength );
		}
		while( window.Status == WareSellWindowScript.STATUS.NONE )
		{
			yield return null;
		}
		bool sell = ( window.Status == WareSellWindowScript.STATUS.OK );
		Destroy( obj );

		if( sell )
		{
			CNetActplayItemSellRequest request = new CNetActplayItemSellRequest();
			yield return StartCoroutine( m_NetAccess.Access( request ) );
			if( ! request.IsError() )
			{
				yield return StartCoroutine( CoUpdateList() );
			}
		}

		m_Lock = false;
	}
}
