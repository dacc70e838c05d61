using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ポイント交換リスト共通: the goods types of the shop's replies and the goods entry that every
/// list (normal APS_ListItemN, debris APS_ListItemD) keeps in ArenaPointShopApplication.listGoods.
/// </summary>
public class APS_ListItemC {
	/// <summary>
	/// "goods_type" of a goods entry. The cards come before COMMON_ITEM (a commander is the only
	/// card the result dialog names); ITEM_TICKET opens the ticket dialog after a purchase.
	/// </summary>
	public enum GOODS_TYPE
	{
		CARD_COMMANDER,		// 指揮官
		CARD_UNIT,			// ユニット
		COMMON_ITEM,		// アイテム
		ITEM_TICKET,		// 特攻チケット
	};

	/// <summary>
	/// One goods entry of a reply. The sort key it is kept under (CreateSortValue of the
	/// subclass) is the id its list row and dialogs send back to the application.
	/// </summary>
	public abstract class GoodsInfo {
		public GOODS_TYPE	enumGoodsType;		// 商品のタイプ
		public int			numGoodsID;			// 商品ID
		public string		stringTitle;		// 商品名
		public string		stringContent;		// 説明

		public virtual void ReadJSON(Dictionary<string, object> _dic_goods) {
			enumGoodsType	= (GOODS_TYPE)System.Convert.ToInt32(_dic_goods["goods_type"]);
			numGoodsID		= System.Convert.ToInt32(_dic_goods["goods_id"]);
			stringTitle		= System.Convert.ToString(_dic_goods["goods_title"]);
			stringContent	= System.Convert.ToString(_dic_goods["goods_content"]);
		}

		/// <summary>The list row of these goods (an APS_ListItem object), for the scroll list.</summary>
		public abstract GameObject MakeObject(ArenaPointShopApplication _application, int _num_sort_value);

		public abstract void OpenDetailDialog(ArenaPointShopApplication _application, int _num_sort_value);

		public abstract void OpenTryBuyDialog(ArenaPointShopApplication _application, int _num_sort_value);
	}
}
