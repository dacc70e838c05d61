/*
 * Row for goods with no picture. The view shows the held and total counts, puts title and content
 * in info rows 0 and 1, and blanks rows 2 and 3. The nested GoodsDetail reads nothing from JSON
 * and builds the row from the application's Etc prefab. It has no detail dialog, and buying opens
 * the common purchase confirmation with the entry's price and title.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;

[AddComponentMenu("Scripts/Arena/PointShop/ListItemN_Etc")]
/// <summary>
/// ポイント交換空ウィンドウ
/// </summary>
public class APS_ListItemN_Etc : APS_ListItemN_ {
	public SpriteText	textNum;

	public override void UpdateView(APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top) {
		base.UpdateView(_script_top, _script_child, _data_top);

		textNum.Text		= MakeString_NumInventory(_data_top.numInventory, _data_top.numTotal);
		scriptParent.UpdateView_textInfo(0, _data_top.stringTitle);
		scriptParent.UpdateView_textInfo(1, _data_top.stringContent);
		scriptParent.UpdateView_textInfo(2, string.Empty);
		scriptParent.UpdateView_textInfo(3, string.Empty);
	}

	public class GoodsDetail : APS_ListItemN_.GoodsDetail {
		public override void ReadJSON(Dictionary<string, object> _dic_goods) {
		}

		/// <summary>
		/// The new row gets the top and child scripts passed in; this method itself returns
		/// nothing.
		/// </summary>
		public override void MakeObject(ArenaPointShopApplication _application, APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top) {
			GameObject				object_child;
			APS_ListItemN_Etc	script_child;

			object_child	= Instantiate(_application.objectListItemN_Etc) as GameObject;
			script_child	= object_child.GetComponent<APS_ListItemN_Etc>();

			script_child.UpdateView(_script_top, _script_child, _data_top);
		}

		public override void OpenDetailDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent) {
		}

		/// <summary>
		/// _num_id is the list key. The confirm dialog keeps it and passes it to TryBuy when OK is
		/// tapped.
		/// </summary>
		public override void OpenTryBuyDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent, int _num_id) {
			_application.dialogCheckBuy.OpenDialog_NormalCommon(_num_id, _data_parent.numPrice, _data_parent.stringTitle);
		}
	}
}
