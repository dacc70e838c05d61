/*
 * Drives one equipment row. Set copies the item data and records whether the item can be equipped.
 * For an unequipped item it removes the equipped icon; for an equipped item it pushes back and
 * disables the check toggle. Tapping the row shows a detail panel for the stored item in the
 * shared scroll list and moves the select color from the previous row to this one. Tapping the
 * toggle, through WareCheckButtonScript, adds or removes this row's index and item with the
 * StatusWareApplicationScript on m_ApplicationObj, for unequipped items only.
 */
using UnityEngine;

public class WareListScripts : MonoBehaviour
{
	public SIM_ItemList m_ItemList = new SIM_ItemList();
	/*========================================================================*/
	void Start()
	{
		GameObject se = SEManager.GetSEInstance( "SE_00_SELECT" );
		if( se != null )
		{
			m_ButtonName.soundOnClick = se.GetComponent< AudioSource >();
			m_EnableButton.soundToPlay = se.GetComponent< AudioSource >();
		}
	}
	public void Set( SIM_ItemList item_list, int index )
	{
		m_ItemList = item_list;
		m_NameText.Text = StatusUtil.GetItemName( item_list.item_id );
		// A nonzero is_set marks the item as equippable; otherwise the name takes the disable
		// color and keeps it when deselected.
		m_bEquiPossible = (item_list.is_set != 0) ? true : false;
		// Both strings are prefixed with a color tag so the level texts draw in black.
		m_LvText.Text = "[#000000FF]" + StatusUtil.MakeItemLevelString( item_list );
		m_EquipLvText.Text = "[#000000FF]" + StatusUtil.MakeItemEquipLevelString( item_list, false );

		m_ItemId = item_list.item_id;
		m_EquipFlag = item_list.equip_flg;

		m_UniqeID = item_list.uniq_id;

		m_StatusIconScript.SetData( item_list.item_id );
		
		// 装備中表示
		if( item_list.equip_flg == 0 )
		{
			// 表示項目削除
			m_EquipIcon.transform.parent = null;
			// Unparenting first removes the icon from the hierarchy at once, since Destroy only
			// takes effect at the end of the frame; nulling the field stops later use of the
			// destroyed object.
			Destroy( m_EquipIcon );
			m_EquipIcon = null;
		}
		else
		{
			// チェックボックスを無効化
			Vector3 pos = m_EnableButton.gameObject.transform.localPosition;
			// Equipped rows move the toggle back 10 in z and switch the control off; Check also
			// ignores them through m_EquipFlag.
			pos += new Vector3( 0f, 0f, 10f );
			m_EnableButton.gameObject.transform.localPosition = pos;
			m_EnableButton.controlIsEnabled = false;
		}

		// 装備不可能なアイテムを表示
		if( ! m_bEquiPossible )
		{
			m_NameText.Color = StatusWareApplicationScript.s_DisableColor;
		}

		// The index that Check reports to the application script when this row is added or
		// removed.
		m_SelectIndex = index;
	}
	private void UpdateButtonNameState( bool bActive )
	{
		// 選択
		if( bActive )
		{
			m_NameText.Color = StatusWareApplicationScript.s_SelectColor;
			return;
		}
		else
		{
			// On deselect, the name returns to the enable or disable color according to whether
			// the item can be equipped, so unequippable rows keep their look.
			if( m_bEquiPossible )
			{
				m_NameText.Color = StatusWareApplicationScript.s_EnableColor;
			}
			else
			{
				m_NameText.Color = StatusWareApplicationScript.s_DisableColor;
			}
		}
	}
	/*========================================================================*/
	/// <summary>
	/// タップされた
	/// </summary>
	/// <returns>なし</returns>
	void Tap()
	{
		GameObject DialogInstance = Object.Instantiate(m_DetailObj) as GameObject;
		// The list is cleared before the panel is added, and RepositionItems runs after Set has
		// added the panel's effect rows, so layout sees the filled panel.
		m_ScrollList.ClearList( true );
		m_ScrollList.AddItem( DialogInstance );
		DialogInstance.GetComponent<DetailWareListScript>().Set(m_ItemList);
		m_ScrollList.RepositionItems();
		m_ArrowSlider.AdjustSlider();

		// ハイライトを更新
		UIListItemContainer con = gameObject.GetComponent< UIListItemContainer >();
		UIScrollList scroll = con.GetScrollList();
		IUIListObject item = scroll.SelectedItem;
		if( item != null )
		{
			WareListScripts script = item.gameObject.GetComponent< WareListScripts >();
			script.UpdateButtonNameState( false );
		}
		// The previous row is reset before SelectedItem is replaced, since its reference is lost
		// afterwards.
		scroll.SelectedItem = gameObject.GetComponent< UIListItemContainer >();
		UpdateButtonNameState( true );
	}
	/// <summary>
	/// ボタン項目が押された
	/// </summary>
	/// <returns>なし</returns>
	public void ButtonTap()
	{
		Check();
	}
	/// <summary>
	/// セットチェック処理
	/// </summary>
	/// <returns>なし</returns>
	private void Check()
	{
		// Rows with a nonzero equip flag make no change to the selection.
		if( m_EquipFlag == 0 )
		{
			// Reads the toggle's state at the time of the tap, comparing it with the index of the
			// "ON" state.
			m_CheckFlag = ( m_EnableButton.StateNum == m_EnableButton.GetStateIndex( "ON" ) );
			
			if( m_CheckFlag )
			{
				m_ApplicationObj.GetComponent<StatusWareApplicationScript>().AppendSelectItem(
					m_SelectIndex,
					m_ItemList
				);
			}
			else
			{
				m_ApplicationObj.GetComponent<StatusWareApplicationScript>().RemoveSelectItem(
					m_SelectIndex
				);
			}
		}
	}
	/*========================================================================*/
	public GameObject m_ApplicationObj;
	public SpriteText m_NameText;
	public SpriteText m_LvText;
	public SpriteText m_EquipLvText;
	public UIStateToggleBtn m_EnableButton;
	public GameObject m_EquipIcon;
	public int m_EquipFlag;
	public int m_ItemId = 0;
	public int m_Type = 0;
	public ShopUIScrollList m_ScrollList;
	public ArrowSliderScript m_ArrowSlider;
	private bool m_CheckFlag = false;
	private bool m_bEquiPossible = false;

	public GameObject m_DetailObj = null;
	
	public int m_UniqeID = 0;
	public int m_SelectIndex = 0;

	public StatusIconScript m_StatusIconScript = null;
	public UIButton m_ButtonName = null;
}
