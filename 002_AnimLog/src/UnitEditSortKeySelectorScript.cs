/*
 * Lets the user pick a sort key and a sort order from two scrolling lists and hands the pair back
 * through ok or cancel callbacks. Awake loads the row prefab. OpenWindow builds the frame, fills
 * both lists from the static tables and scrolls each to the current choice, and Update highlights
 * the row nearest in each list. TapOk and TapCancel both read the values of the nearest rows, pass
 * them on and destroy the selector; the static GetText methods look up the label for a key or an
 * order.
 */
using System;
using UnityEngine;

public class UnitEditSortKeySelectorScript : MonoBehaviour 
{
	public ShopUIScrollList m_ScrollListKey;
	public ShopUIScrollList m_ScrollListOrder;
	
	private IUIListObject m_NearestItemKey;
	private IUIListObject m_NearestItemOrder;
	
	private Action<UnitEditCommonDefine.SortKey,  UnitEditCommonDefine.SortOrder> m_OkAction;
	private Action<UnitEditCommonDefine.SortKey,  UnitEditCommonDefine.SortOrder> m_CancelAction;
	private UnityEngine.Object m_ListItemResource;

	/// <summary>
	/// Each entry pairs a sort key value with a text id resolved through MLTable; table order is
	/// the order in which rows appear in the list.
	/// </summary>
	private static readonly SortName[] r_SortKeyNameArray = new SortName[]
	{
		new SortName((int)UnitEditCommonDefine.SortKey.Race, 							3482),
		new SortName((int)UnitEditCommonDefine.SortKey.Rarity,							3440),
		new SortName((int)UnitEditCommonDefine.SortKey.SkillCount,						3276),
		new SortName((int)UnitEditCommonDefine.SortKey.Cost, 							3302),
		new SortName((int)UnitEditCommonDefine.SortKey.Attack, 							3215),
		new SortName((int)UnitEditCommonDefine.SortKey.Defense,							3216),
		new SortName((int)UnitEditCommonDefine.SortKey.Intelli, 						3217),
		new SortName((int)UnitEditCommonDefine.SortKey.Agility,							3218),
		new SortName((int)UnitEditCommonDefine.SortKey.Siege, 							3219),
		new SortName((int)UnitEditCommonDefine.SortKey.Range, 							3220),
		new SortName((int)UnitEditCommonDefine.SortKey.Level, 							3221),
		new SortName((int)UnitEditCommonDefine.SortKey.HeadCount, 						3222),
		new SortName((int)UnitEditCommonDefine.SortKey.Stamina,							3223),
		new SortName((int)UnitEditCommonDefine.SortKey.Edition,							3593),
	};

	private static readonly SortName[] r_SortOrderNameArray = new SortName[]
	{
		new SortName((int)UnitEditCommonDefine.SortOrder.Upper, 						3480), 
		new SortName((int)UnitEditCommonDefine.SortOrder.Lower, 						3481),
	};
	
	public static string GetText(UnitEditCommonDefine.SortKey sortKey)
	{
		SortName sortName = Array.Find(r_SortKeyNameArray, s => s.Value == (int)sortKey);
		if (sortName != null)
		{
			return MLTable.GetString(sortName.NameId);
		}
		// A key or order absent from its table yields an empty string.
		return string.Empty;
	}
	
	public static string GetText(UnitEditCommonDefine.SortOrder sortOrder)
	{
		SortName sortName = Array.Find(r_SortOrderNameArray, s => s.Value == (int)sortOrder);
		if (sortName != null)
		{
			return MLTable.GetString(sortName.NameId);
		}
		return string.Empty;
	}
	
	private class SortName
	{
		public SortName(int value, ushort nameId)
		{
			Value = value;
			NameId = nameId;
		}
		
		public int Value { get; private set; }
		public ushort NameId { get; private set; }
	}
	
	private void Awake()
	{
		// OpenWindow depends on this prefab being loaded, since instantiateListItem instantiates
		// it once for each row.
		m_ListItemResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorListItemPrefab");
	}
	
	private void Update()
	{
		m_NearestItemKey = updateNearestItem(m_ScrollListKey, m_NearestItemKey);
		m_NearestItemOrder = updateNearestItem(m_ScrollListOrder, m_NearestItemOrder);
	}
	
	/// <summary>
	/// Only when the nearest row changes is the new one coloured cyan and the previous one white;
	/// the returned row, possibly null, becomes the stored one.
	/// </summary>
	private IUIListObject updateNearestItem(ShopUIScrollList scrollList, IUIListObject currentNearestItem)
	{
		IUIListObject nearestItem = scrollList.GetNearestItem();
		if (nearestItem != null && nearestItem != currentNearestItem)
		{
			setListItemTextColor(nearestItem, Color.cyan);
			setListItemTextColor(currentNearestItem, Color.white);
		}
		
		return nearestItem;
	}
	
	private void setListItemTextColor(IUIListObject nearestItem, Color color)
	{
		if (nearestItem == null)	return;
		
		// The object is made active for the colour change and then returned to its previous active
		// state.
		bool old = nearestItem.gameObject.activeSelf;
		nearestItem.gameObject.SetActive(true);
		UnitEditSortKeySelectorListItemScript script = nearestItem.gameObject.GetComponent<UnitEditSortKeySelectorListItemScript>();
		if (script != null)
		{
			script.SetTextColor(color);
		}
		nearestItem.gameObject.SetActive(old);
	}
	
	public void OpenWindow(UnitEditCommonDefine.SortKey sortKey, UnitEditCommonDefine.SortOrder sortOrder,
			Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> okAction, 
			Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> cancelAction)
	{
		QuitManager.PushBackDelegate();
		// Registering TapCancel makes the back key act as cancel; TapOk and TapCancel both
		// unregister it and pop the stack before calling back.
		QuitManager.RegisterBackDelegate(TapCancel);
		
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		
		instantiateWindow();
		
		instantiateListItem(m_ScrollListKey, r_SortKeyNameArray, (int)sortKey);
		instantiateListItem(m_ScrollListOrder, r_SortOrderNameArray, (int)sortOrder);
	}
	
	private void instantiateWindow()
	{
		var resource = ResourceManager.Load("Window/GenericWindow");
		var instance = Instantiate(resource) as GameObject;
		instance.transform.parent = transform;
		instance.transform.position = transform.position;
		
		var genericWindow = instance.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(920, 440);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		genericWindow.m_IsCloseButton = false;
		genericWindow.m_Text = string.Empty;

		// The frame's buttons call their targets by method name, so TapCancel and TapOk must keep
		// these exact names.
		var cancelButton = instance.transform.FindChild("CancelButton").GetComponent<UIButton>();
		cancelButton.scriptWithMethodToInvoke = this;
		cancelButton.methodToInvoke = "TapCancel";
		
		var okButton = instance.transform.FindChild("OkButton").GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "TapOk";
	}
	
	private void instantiateListItem(ShopUIScrollList scrollList, SortName[] sortNameArray, int firstIndex)
	{
		// Rows are added in table order, so a row's index equals its array index; for example,
		// opening with Cost scrolls the key list to row 3, and Lower scrolls the order list to row
		// 1.
		foreach (var sortName in sortNameArray)
		{
			GameObject instance = Instantiate(m_ListItemResource) as GameObject;
			UnitEditSortKeySelectorListItemScript script = instance.GetComponent<UnitEditSortKeySelectorListItemScript>();
			script.Initialize(sortName.Value, MLTable.GetString(sortName.NameId));
			scrollList.AddItem(instance);
		}
		
		// The start position is looked up in the table this list was built from; the returned
		// position is then used as a row index.
		int index = Array.FindIndex(sortNameArray, s => s.Value == firstIndex);
		if (index >= 0)
		{
			scrollList.ScrollToItem(index, 0.0f);
		}
	}
	
	int getNearestItemIndex(ShopUIScrollList scrollList)
	{
		IUIListObject item = scrollList.GetNearestItem();
		if (item != null)
		{
			UnitEditSortKeySelectorListItemScript script = item.gameObject.GetComponent<UnitEditSortKeySelectorListItemScript>();
			// Returns the row's stored sort value, not its position; with no nearest row it
			// returns 0, which the callers cast to the enum.
			return script.Value;
		}
		
		return 0;
	}
	
	private void TapCancel()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
		
		if (m_CancelAction != null)
		{	
			// The cancel callback also receives the selection shown at the moment of cancelling,
			// not the one the window opened with.
			int indexKey = getNearestItemIndex(m_ScrollListKey);
			int indexOrder = getNearestItemIndex(m_ScrollListOrder);
			m_CancelAction((UnitEditCommonDefine.SortKey)indexKey, (UnitEditCommonDefine.SortOrder)indexOrder);
		}
		
		// Destroying this object also removes the frame, which was parented under it.
		Destroy(gameObject);
	}
	
	private void TapOk()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
		
		if (m_OkAction != null)
		{
			int indexKey = getNearestItemIndex(m_ScrollListKey);
			int indexOrder = getNearestItemIndex(m_ScrollListOrder);
			m_OkAction((UnitEditCommonDefine.SortKey)indexKey, (UnitEditCommonDefine.SortOrder)indexOrder);
		}
		
		Destroy(gameObject);
	}
}
