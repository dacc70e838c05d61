using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ポイント交換の通常行の中身 (one subclass a goods kind: APS_ListItemN_Unit, APS_ListItemN_Etc).
/// UpdateView puts it under its APS_ListItemN, whose info lines the subclass then fills.
/// </summary>
public abstract class APS_ListItemN_ : MonoBehaviour {
	protected APS_ListItemN		scriptParent;

	/// <summary>The stock as "left/total".</summary>
	protected string MakeString_NumInventory(int _num_inventory, int _num_total) {
		return _num_inventory + "/" + _num_total;
	}

	public virtual void UpdateView(APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top) {
		scriptParent						= _script_child;
		transform.parent					= _script_child.objectChild.transform;
		transform.localPosition				= Vector3.zero;
		gameObject.SetActive(true);
	}

	/// <summary>The part of a goods entry that depends on its kind.</summary>
	public abstract class GoodsDetail {
		public abstract void ReadJSON(Dictionary<string, object> _dic_goods);

		/// <summary>Makes the kind's part from its prefab and fills it.</summary>
		public abstract void MakeObject(ArenaPointShopApplication _application, APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top);

		public abstract void OpenDetailDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent);

		/// <summary>Opens the confirmation; _num_id is the goods' sort key, sent back on OK.</summary>
		public abstract void OpenTryBuyDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent, int _num_id);
	}
}
