//
//  ShopPackHistoryWindowScript.cs
//
using UnityEngine;

[AddComponentMenu("")]
public class ShopPackHistoryWindowScript : MonoBehaviour
{
	public delegate void Callback(int packid);
	/// <summary>
	/// Invoked once from TapClose with the selected item's pack id, or 0 when nothing is selected.
	/// </summary>
	public Callback DlgtOnClose;
	
	public GameObject PrefabHistoryItem;
	public UIScrollList ScrollList;
	public SystemText_ActiveManagerScript m_RenderTexture;
	
	private void Awake()
	{
		// Routes the generic window's close action through TapClose, so the callback fires before
		// the window is destroyed.
		ShopGenericWindowScript shopWin = GetComponent<ShopGenericWindowScript>();
		if (shopWin)
		{
			shopWin.DlgtOnClose = new ShopGenericWindowScript.Callback(TapClose);
		}
	}
	
	private void Start()
	{
	}
	
	public void SetInitData(SimShopPackHistoryResponse response)
	{
		if (PrefabHistoryItem == null || ScrollList == null)
		{
			return;
		}
		
		// Adds one item per history monster. If an instantiation fails, the loop stops and earlier
		// items stay in the list.
		for (int i = 0; i < response.data.monsters.Length; ++i)
		{
			GameObject prefab = Instantiate(PrefabHistoryItem) as GameObject;
			
			if (prefab == null)
				return;
			
			ShopPackHistoryItemScript item = (ShopPackHistoryItemScript)prefab.GetComponent<ShopPackHistoryItemScript>();
			if (item)
			{
				// The shared text manager is assigned before SetInitData. The item's Start fills
				// in the text on a later frame.
				item.m_PackName.Manager = m_RenderTexture;
				item.m_CardName.Manager = m_RenderTexture;
				
				item.SetInitData(response.data.monsters[i]);
			}
			
			ScrollList.AddItem(prefab);
		}
	}
	
	private void TapClose()
	{
		int packid = 0;
		
		if (ScrollList != null && ScrollList.SelectedItem != null)
		{
			ShopPackHistoryItemScript item = ((IUIObject)ScrollList.SelectedItem).gameObject.GetComponent<ShopPackHistoryItemScript>();

			packid = item.m_PackID;
		}
		
		if (DlgtOnClose != null)
		{
			DlgtOnClose(packid);
		}
		
		// The window destroys itself after notifying, so it cannot be reused after closing.
		Destroy(gameObject);
	}
}
