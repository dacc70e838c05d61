/*
 * Window that lists join records in a scroll list. Awake routes the sibling
 * ShopGenericWindowScript's close to TapClose. SetInitData builds one item per record, and
 * TapClose calls DlgtOnClose and then destroys the window.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBSSharingListWindowScript : MonoBehaviour
{
	public delegate void Callback();

	public Callback DlgtOnClose;

	public GameObject PrefabSharingListItem;
	public UIScrollList ScrollList;
	public SystemText_ActiveManagerScript m_RenderTexture;

	void Awake()
	{
		ShopGenericWindowScript shop_generic_window_script = this.GetComponent<ShopGenericWindowScript>();
		if (shop_generic_window_script)
		{
			shop_generic_window_script.DlgtOnClose = this.TapClose;
		}
	}

	void Start()
	{
	}

	public void SetInitData( SimAllianceJoinBbs_BbsJoinListResponse response )
	{
		// Without a template or a scroll list, nothing is built.
		if (PrefabSharingListItem == null || ScrollList == null)
		{
			return;
		}

		for (int i = 0; i < response.data.join_lists.Length; ++i)
		{
			GameObject instance_go = UnityEngine.Object.Instantiate(PrefabSharingListItem) as GameObject;
			if (instance_go == null)
			{
				// Stops at the first failed instantiation and keeps the rows already added.
				return;
			}

			AllianceBBSSharingListItemScript item_script = instance_go.GetComponent<AllianceBBSSharingListItemScript>();
			if (item_script)
			{
				// Each row's name text uses the window's render-texture manager.
				item_script.m_AllianceName.Manager = m_RenderTexture;
				// Only the last record hides its date, so with 3 records the one at index 2 shows
				// a dash.
				item_script.SetInitData(response.data.join_lists[i], (i == response.data.join_lists.Length - 1) ? true : false);
			}

			ScrollList.AddItem(instance_go);
		}
	}

	private void TapClose()
	{
		if (ScrollList != null)
		{
			if (ScrollList.SelectedItem != null)
			{
				AllianceBBSSharingListItemScript scr = ((IUIObject)ScrollList.SelectedItem).gameObject.GetComponent<AllianceBBSSharingListItemScript>();
			}
		}

		if (DlgtOnClose != null)
		{
			DlgtOnClose();
		}

		// The window is destroyed after the callback, so the listener runs while it still exists.
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
