using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Arena/PointShop/ListItemD")]
/// <summary>
/// ポイント交換のかけら行 (the debris shop, paid with keys): name, content, the keys it takes,
/// the stock and the exchange button. The first exchange of some goods unlocks them.
/// </summary>
public class APS_ListItemD : MonoBehaviour {
	public SpriteText	textTitle;
	public SpriteText	textContent;
	public SpriteText	textKey;
	public SpriteText	textNum;
	public UIButton		buttonBuy;

	/// <summary>
	/// The button works while stock is left and the keys held (the application's point) cover
	/// the goods.
	/// </summary>
	public void UpdateView(ArenaPointShopApplication _application, GoodsInfo _data_top) {
		textTitle.Text				= _data_top.stringTitle;
		textContent.Text			= _data_top.stringContent;
		textKey.Text				= _data_top.stringKeyName + " x" + _data_top.numKey;
		textNum.Text				= _data_top.numInventory + "/" + _data_top.numTotal;
		buttonBuy.controlIsEnabled	= _data_top.IsBuyable(_application.GetPoint());
	}

	public class GoodsInfo : APS_ListItemC.GoodsInfo {
		public string	stringKeyName;		// 鍵の名前
		public int		numKey;				// 必要な鍵の数
		public int		numInventory;		// 残り在庫
		public int		numTotal;			// 在庫の総数
		public bool		boolFirst;			// 交換すると初めて解放される
		public int		numTotalOpen;		// 解放後の解放数

		public override void ReadJSON(Dictionary<string, object> _dic_goods) {
			base.ReadJSON(_dic_goods);
			stringKeyName	= System.Convert.ToString(_dic_goods["key_name"]);
			numKey			= System.Convert.ToInt32(_dic_goods["key_num"]);
			numInventory	= System.Convert.ToInt32(_dic_goods["inventory"]);
			numTotal		= System.Convert.ToInt32(_dic_goods["total"]);
			boolFirst		= System.Convert.ToInt32(_dic_goods["unlock"]) != 0;
			numTotalOpen	= System.Convert.ToInt32(_dic_goods["total_open"]);
		}

		public bool IsBuyable(int _num_key) {
			return 0 < numInventory && numKey <= _num_key;
		}

		/// <summary>The list key: the reply's order.</summary>
		public int CreateSortValue(int _sort_value) {
			return _sort_value;
		}

		public override GameObject MakeObject(ArenaPointShopApplication _application, int _num_sort_value) {
			GameObject		object_top, object_child;
			APS_ListItem	script_top;
			APS_ListItemD	script_child;

			object_top		= Instantiate(_application.objectListItem) as GameObject;
			script_top		= object_top.GetComponent<APS_ListItem>();
			script_top.Setup(_application, _num_sort_value);

			object_child	= Instantiate(_application.objectListItemDebris) as GameObject;
			script_child	= object_child.GetComponent<APS_ListItemD>();
			script_top.AttachChild(object_child);
			script_child.UpdateView(_application, this);
			return object_top;
		}

		public override void OpenDetailDialog(ArenaPointShopApplication _application, int _num_sort_value) {
			_application.dialogCommonDetail.OpenDialog(stringTitle, stringContent);
		}

		// Goods that cannot be exchanged now open no dialog.
		public override void OpenTryBuyDialog(ArenaPointShopApplication _application, int _num_sort_value) {
			if(!IsBuyable(_application.GetPoint())) return;
			if(boolFirst) {
				_application.dialogCheckBuy.OpenDialog_DebrisFirst(_num_sort_value, stringKeyName, numKey, stringTitle, numTotalOpen);
			} else {
				_application.dialogCheckBuy.OpenDialog_DebrisCommon(_num_sort_value, stringKeyName, numKey, stringTitle);
			}
		}
	}
}
