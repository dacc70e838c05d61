/*
 * Drives one consumable row in a list. Set fills the name, count and card texture from item data.
 * A tap replaces the shared detail scroll list's contents with a new detail panel built from this
 * row. The tap also moves the highlight: the previously selected row returns to the enable color
 * and this row takes the select color. Start attaches the select sound to the name button when
 * that sound instance exists.
 */
using UnityEngine;

public class WareItemListScript : MonoBehaviour
{
	/*========================================================================*/
	void Start()
	{
		GameObject se = SEManager.GetSEInstance( "SE_00_SELECT" );
		if( se != null )
		{
			m_ButtonName.soundOnClick = se.GetComponent< AudioSource >();
		}
	}
	/// <summary>
	/// The label is "id" plus the number, so item 42 shows "id42"; m_Item_id and the texture keep
	/// their previous values.
	/// </summary>
	public void Set( int item_id, int item_count )
	{
		m_NameText.Text = "id" + item_id;
		m_NameStr = "id" + item_id;
		m_CountText.Text = "×" + item_count.ToString();
		m_Count = item_count;
	}
	public void Set( SIM_ConsumeItemList item_list )
	{
		m_NameText.Text = StatusUtil.GetItemName(item_list.consume_id);
		m_CountText.Text = "×" + item_list.consume_num;
		m_Count = item_list.consume_num;
		m_Item_id = item_list.consume_id;
		m_CardItemScript.SetTexture(item_list.consume_id);
	}
	private void UpdateButtonNameState( bool bActive )
	{
		// 選択
		if( bActive )
		{
			m_NameText.Color = StatusWareApplicationScript.s_SelectColor;
		}
		else
		{
			m_NameText.Color = StatusWareApplicationScript.s_EnableColor;
		}
	}
	/*========================================================================*/
	/// <summary>
	/// 消滅
	/// </summary>
	void OnDestroy()
	{
		m_DetailObj = null;
	}
	/*========================================================================*/
	void ItemTap()
	{
		// The panel gets the name as displayed, the count as a plain number, and m_Item_id for its
		// description and texture.
		GameObject DialogInstance = Object.Instantiate(m_DetailObj) as GameObject;
		DialogInstance.GetComponent<DetailWareListScript>().Set(m_NameText.Text ,m_Count.ToString(),m_Item_id);
		// Clearing first leaves only the new panel in the detail list, after which the slider is
		// refit to the new content.
		m_ScrollList.ClearList( true );
		m_ScrollList.AddItem( DialogInstance );
		m_ArrowSlider.AdjustSlider();
		
		// ハイライトを更新
		UIListItemContainer con = gameObject.GetComponent< UIListItemContainer >();
		UIScrollList scroll = con.GetScrollList();
		IUIListObject item = scroll.SelectedItem;
		if( item != null )
		{
			WareItemListScript script = item.gameObject.GetComponent< WareItemListScript >();
			script.UpdateButtonNameState( false );
		}
		// The old selection is reset before SelectedItem is overwritten, since its reference is
		// lost afterwards.
		scroll.SelectedItem = gameObject.GetComponent< UIListItemContainer >();
		UpdateButtonNameState( true );
	}
	/*========================================================================*/
	public SpriteText m_NameText = null;
	public SpriteText m_CountText = null;
	public ShopUIScrollList m_ScrollList;
	public ArrowSliderScript m_ArrowSlider;
	public GameObject m_DetailObj = null;
	public string m_NameStr = "";
	public int m_Count = 0;
	public int m_Item_id = 0;
	public CardItemScript m_CardItemScript;
	public UIButton m_ButtonName = null;
}
