using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Arena/PointShop/ListItemN")]
/// <summary>
/// ポイント交換の通常行 (points, medals, duel points): the info lines, the price and the
/// exchange button; the part of the goods' kind (an APS_ListItemN_ subclass) sits under
/// objectChild and fills the info lines.
/// </summary>
public class APS_ListItemN : MonoBehaviour {
	public SpriteText[]	textInfo;
	public SpriteText	textPrice;
	public UIButton		buttonBuy;
	public GameObject	objectChild;

	/// <summary>Line _num_index of the info; an index past the lines is dropped.</summary>
	public void UpdateView_textInfo(int _num_index, string _string_text) {
		if(_num_index < textInfo.Length) textInfo[_num_index].Text = _string_text;
	}

	/// <summary>
	/// The price, and the exchange button, which works while stock is left and the points held
	/// cover the price.
	/// </summary>
	public void UpdateView(ArenaPointShopApplication _application, GoodsInfo _data_top) {
		textPrice.Text				= _data_top.numPrice.ToString();
		buttonBuy.controlIsEnabled	= _data_top.IsBuyable(_application.GetPoint());
	}

	public class GoodsInfo : APS_ListItemC.GoodsInfo {
		public int							numPrice;			// 必要ポイント
		public int							numInventory;		// 残り在庫
		public int							numTotal;			// 在庫の総数
		public APS_ListItemN_.GoodsDetail	goodsDetail;		// 種類ごとの中身

		/// <summary>
		/// Reads the common fields, then the kind's own part: a unit brings its card ("monster");
		/// every other kind is shown as plain goods.
		/// </summary>
		public override void ReadJSON(Dictionary<string, object> _dic_goods) {
			base.ReadJSON(_dic_goods);
			numPrice		= System.Convert.ToInt32(_dic_goods["price"]);
			numInventory	= System.Convert.ToInt32(_dic_goods["inventory"]);
			numTotal		= System.Convert.ToInt32(_dic_goods["total"]);

			if(enumGoodsType == APS_ListItemC.GOODS_TYPE.CARD_UNIT) {
				goodsDetail	= new APS_ListItemN_Unit.GoodsDetail();
			} else {
				goodsDetail	= new APS_ListItemN_Etc.GoodsDetail();
			}
			goodsDetail.ReadJSON(_dic_goods);
		}

		public bool IsBuyable(int _num_point) {
			return 0 < numInventory && numPrice <= _num_point;
		}

		/// <summary>
		/// The list key: goods that can be exchanged now first, then those the points do not
		/// cover, then the sold out, each group in the reply's order (_sort_value).
		/// </summary>
		public int CreateSortValue(int _sort_value, int _num_point) {
			int group;
			if(numInventory <= 0)				group = 2;
			else if(numPrice > _num_point)		group = 1;
			else								group = 0;
			return group*10000 + _sort_value;
		}

		public override GameObject MakeObject(ArenaPointShopApplication _application, int _num_sort_value) {
			GameObject		object_top, object_child;
			APS_ListItem	script_top;
			APS_ListItemN	script_child;

			object_top		= Instantiate(_application.objectListItem) as GameObject;
			script_top		= object_top.GetComponent<APS_ListItem>();
			script_top.Setup(_application, _num_sort_value);

			object_child	= Instantiate(_application.objectListItemNormal) as GameObject;
			script_child	= object_child.GetComponent<APS_ListItemN>();
			script_top.AttachChild(object_child);
			script_child.UpdateView(_application, this);

			goodsDetail.MakeObject(_application, script_top, script_child, this);
			return object_top;
		}

		public override void OpenDetailDialog(ArenaPointShopApplication _application, int _num_sort_value) {
			goodsDetail.OpenDetailDialog(_application, this);
		}

		// Goods that cannot be exchanged now open no dialog.
		public override void OpenTryBuyDialog(ArenaPointShopApplication _application, int _num_sort_value) {
			if(!IsBuyable(_application.GetPoint())) return;
			goodsDetail.OpenTryBuyDialog(_application, this, _num_sort_value);
		}
	}
}
