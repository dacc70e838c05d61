/*
 * Exchange shop screen with normal point, DEBRIS, medal and duel modes, each using its own URL
 * prefix. CoStart picks the mode from how the arena was entered and requests the shop.
 * SetServerMessage adds form fields to outgoing requests. GetServerMessage rebuilds the sorted
 * goods list, mode buttons, titles and first page from each reply, then releases the loading lock.
 * Buying and switching modes clear the view and take the lock until the next reply. Item rows and
 * the confirm dialog call back in with sort keys that index listGoods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;

/// <summary>
/// Sim ポイント交換
/// </summary>
[AddComponentMenu("Scripts/Arena/PointShop/Application")]
public class ArenaPointShopApplication : CommonMenuBase {

	/// <summary>
	/// GetServerMessage casts any server type from 0 to 4 straight to this enum, and any other
	/// value becomes NONE. NONE is shown exactly like NORMAL: same buttons, same title and same
	/// list header.
	/// </summary>
	public enum SHOP_TYPE
	{
		NORMAL,			// 通常（0）
		DEBRIS,			// かけら（1）
		MEDAL,			// メダル
		NONE,			//
		DUEL,			// 決闘場
		MAX,
	};

	public SpriteText				textPoint;
	// 交換タイトル
	public SpriteText				textPointTitleNormal;
	public SpriteText				textPointTitleDebris;
	public SpriteText				textPointTitleMedal;
	public SpriteText				textPointTitleDuel;
	// リスト
	public SpriteText				textListPageNumber;
	// アイテムプレファブ
	public GameObject				objectListItem;

	public GameObject				objectListItemNormal;
	public GameObject				objectListItemN_Commander;
	public GameObject				objectListItemN_Unit;
	public GameObject				objectListItemN_Cost;
	public GameObject				objectListItemN_CityBase;
	public GameObject				objectListItemN_Etc;

	public GameObject				objectListItemDebris;
	// リスト
	public UIScrollList				scriptScrollList;
	public ArrowSliderScript		scriptListSlider;
	// リストマスク
	public GameObject				objectListTitleN;
	public GameObject				objectListTitleD;
	public GameObject				objectListTitleM;
	// ダイアログ
	public GameObject				prefabDetailCommander;
	public GameObject				prefabDetailUnit;

	public ArenaCommonDetailDialog	dialogCommonDetail;
	public ArenaCheckBuyDialog		dialogCheckBuy;
	public ArenaResultBuyDialog		dialogResultBuy;
	// モード切り替えボタン
	public UIButton					buttonModeChange;
	public UIButton					buttonModeChange2;
	public UIButton					buttonModeChange3;
	// 値
	protected SHOP_TYPE						enumShopType;				// 現在のモード
	protected APS_ListItemC.GOODS_TYPE		enumLogGoodsType;			// 購入商品のタイプ
	protected string						stringJsonHeader;			// モードに応じて掲げる文字列"ArenaPoint"or"Coin"or"RankArena"
	protected string						stringLogGoodsTitle;		// 購入商品名
	protected int							numPoint;					// 所持ポイント（メダルは枚数）
	protected int							numPageIndex;				// 現在のリスト表示ページ
	protected int							numPageIndexMax;			// リストページ上限
	/// <summary>
	/// Keyed by the value returned from each GoodsInfo's CreateSortValue. SortedList.Add throws on
	/// a duplicate key, so keys within one reply must differ. Rows, dialogs and SetServerMessage
	/// all look entries up by this key.
	/// </summary>
	protected SortedList<int, APS_ListItemC.GoodsInfo>	listGoods;	// 過去ソートされたリスト
	// 定数
	public int					numPageItexMax = 20;				// リストあたりの表示数

	public override void CreateDummyGetMessage(string _request_url, Dictionary<string, object> _json_dictionary, WWWForm _request_form) {}

	/// <summary>
	/// The shop type is posted for ArenaPoint URLs that are not RankArena ones. For buy URLs,
	/// _supplement_flag is the sort key given to TryBuy. The matching entry's goods type and id are
	/// posted, and its type and title are kept in the log fields.
	/// </summary>
	public override void SetServerMessage(string _request_url, WWWForm _request_form, int _supplement_flag) {
		bool	boolLoadStock, boolPointShop, boolBuy;

		// All three checks are substring tests on the URL. RankArena marks the duel shop,
		// ArenaPoint the point shops, and Buy. a purchase (as in ShopBuy.do).
		boolLoadStock	= _request_url.Contains("RankArena");
		boolPointShop	= _request_url.Contains("ArenaPoint");
		boolBuy			= _request_url.Contains("Buy.");

		// タイプ登録リクエスト
		if(!boolLoadStock && boolPointShop) _request_form.AddField("type", (int)enumShopType);
		// 購入リクエスト
		if(boolBuy) {
			APS_ListItemC.GoodsInfo	goods_info;

			// The SortedList indexer throws KeyNotFoundException if the key is not in listGoods.
			goods_info					= listGoods[_supplement_flag];
			enumLogGoodsType			= goods_info.enumGoodsType;
			stringLogGoodsTitle			= goods_info.stringTitle;
			_request_form.AddField("goods_type", (int)enumLogGoodsType);
			_request_form.AddField("goods_id", goods_info.numGoodsID);
		}
	}

	/// <summary>
	/// Handles every shop reply, in this order: settle the mode from the URL (and, for point shops,
	/// the server's type field), fill listGoods, count pages, and open the purchase result dialog
	/// for buy replies. Then it sets mode buttons, titles and the point display, draws page one and
	/// unlocks input.
	/// </summary>
	public override void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary) {
		bool			boolLoadStock, boolPointShop, boolBuy;
		List<object>	dic_goods_list;
		int				sort_value;
		// 65535 means no button. A slot's button is activated only when its id is changed below,
		// and mode_change1_id is changed in none of the branches.
		ushort			mode_change1_id		= 65535;
		ushort			mode_change2_id		= 65535;
		ushort			mode_change3_id		= 65535;

		boolLoadStock	= _request_url.Contains("RankArena");
		boolPointShop	= _request_url.Contains("ArenaPoint");
		boolBuy			= _request_url.Contains("Buy.");

		// デュエル
		if(boolLoadStock)
		{
			enumShopType = SHOP_TYPE.DUEL;
		}
		else
		// ポイント
		if(boolPointShop) {
			int	num_server_shop_type;

			// For example, a type of 1 gives DEBRIS, while 7 or -1 gives NONE.
			num_server_shop_type	= System.Convert.ToInt32(_json_dictionary["type"]);
			if(0 <= num_server_shop_type && num_server_shop_type < (int)SHOP_TYPE.MAX) {	// サーバ側の値自体を入れてOK＜メダルはOK
				enumShopType		= (SHOP_TYPE)num_server_shop_type;
			} else {
				enumShopType		= SHOP_TYPE.NONE;
			}
		}
		// メダル
		else {
			enumShopType			= SHOP_TYPE.MEDAL;
		}

		// 共通リストリリーフ
		dic_goods_list	= _json_dictionary["goods_list"] as List<object>;

		// Running index of each entry in reply order, passed to CreateSortValue to build that
		// entry's key.
		sort_value = 0;
		// 特攻
		if(enumShopType == SHOP_TYPE.DEBRIS) {
			// DEBRIS mode shows rest_num as the holding and builds its entries as
			// APS_ListItemD.GoodsInfo.
			numPoint = System.Convert.ToInt32(_json_dictionary["rest_num"]);

			foreach(Dictionary<string, object> dic_goods in dic_goods_list) {
				APS_ListItemD.GoodsInfo	goods_info;

				goods_info = new APS_ListItemD.GoodsInfo();
				goods_info.ReadJSON(dic_goods);																			//	Jsonを読み取り
				// Entries are added, never replaced, so listGoods must start empty. ResetView
				// clears it on every mode change and every purchase.
				listGoods.Add(goods_info.CreateSortValue(sort_value), goods_info);										//	ゴーズ配列の登録
				sort_value++;
			}
		} else {
			// 決闘は Point をサーバーから受け取り、決闘ポイントを表示させる
			if(enumShopType == SHOP_TYPE.MEDAL) {
				// Medal mode reads coin_num; normal, NONE and duel all read point.
				numPoint = System.Convert.ToInt32(_json_dictionary["coin_num"]);
			} else {
				numPoint = System.Convert.ToInt32(_json_dictionary["point"]);
			}

			foreach(Dictionary<string, object> dic_goods in dic_goods_list) {
				APS_ListItemN.GoodsInfo goods_info;

				goods_info = new APS_ListItemN.GoodsInfo();
				goods_info.ReadJSON(dic_goods);
				// Unlike DEBRIS entries, these keys are computed from the holding numPoint as well
				// as the index.
				listGoods.Add(goods_info.CreateSortValue(sort_value, numPoint), goods_info);
				sort_value++;
			}
		}

		// リストページ数更新
		numPageIndexMax = listGoods.Count/numPageItexMax;
		// Rounds up to whole pages and keeps at least one page. With 20 per page: 0 items give 1
		// page; 20 give 1; 21 give 2 (21/20 is 1, and 21 > 20 adds one); 40 give 2.
		if(0 >= numPageIndexMax || listGoods.Count > numPageIndexMax*numPageItexMax) numPageIndexMax++;

		// 購入ならダイアログ開き
		if(boolBuy) {
			int				goods_type;
			bool			first, ticket;
			string			string_name;
			JSON_Goods		json_goods;

			json_goods		= new JSON_Goods();
			// The buy object carries goods_title and goods_type, and in DEBRIS mode also unlock.
			// The dictionary indexer throws if any of them is missing.
			string_name		= System.Convert.ToString(((Dictionary<string, object>)_json_dictionary["buy"])["goods_title"]);
			if(enumShopType == SHOP_TYPE.DEBRIS) {
				// Any non-zero unlock counts as a first unlock, and the first-unlock dialog takes
				// priority over the ticket dialog.
				first		= System.Convert.ToInt32(((Dictionary<string, object>)_json_dictionary["buy"])["unlock"]) != 0;

				goods_type	= System.Convert.ToInt32(((Dictionary<string, object>)_json_dictionary["buy"])["goods_type"]);
				ticket		= goods_type == (int)APS_ListItemC.GOODS_TYPE.ITEM_TICKET;
				if(first) {
					// 初見
					dialogResultBuy.OpenDialogDebrisFirst(string_name);
				} else if(ticket) {
					// 特攻登録ダイアログ
					dialogResultBuy.OpenDialogTicket(string_name);
				} else {
					// 特攻
					dialogResultBuy.OpenDialogCommon(string_name);
				}
			} else {
				goods_type	= System.Convert.ToInt32(((Dictionary<string, object>)_json_dictionary["buy"])["goods_type"]);
				// True only when goods_type equals CARD_COMMANDER, and only if that value also
				// lies from 0 to COMMON_ITEM-1.
				bool commander = 0 <= goods_type && goods_type < (int)APS_ListItemC.GOODS_TYPE.COMMON_ITEM && goods_type == (int)APS_ListItemC.GOODS_TYPE.CARD_COMMANDER;
				ticket		= goods_type == (int)APS_ListItemC.GOODS_TYPE.ITEM_TICKET;
				if(commander) {
					// 指揮官
					dialogResultBuy.OpenDialogNormalCommander(string_name);
				} else if(ticket) {
					// 特攻登録ダイアログ
					dialogResultBuy.OpenDialogTicket(string_name);
				} else {
					// その他
					dialogResultBuy.OpenDialogCommon(string_name);
				}
			}
		}

		// URLに会わせたモード変更ボタンを生成
		if(enumShopType == SHOP_TYPE.DEBRIS) {
			// Each mode gets buttons for the other modes that AppGlobal reports open; medal mode
			// gets none here. For each mode, the labels on slots 2 and 3 pair with the targets
			// that TapChangeMode2 and TapChangeMode3 choose from that mode.
			if(AppGlobal.ArenaRaidOpen) mode_change2_id = 1237;
			if(AppGlobal.ArenaRankOpen) mode_change3_id = 1281;
		} else if(enumShopType == SHOP_TYPE.NORMAL || enumShopType == SHOP_TYPE.NONE) {
			if(AppGlobal.ArenaDebrisRaidOpen) mode_change2_id = 1240;
			if(AppGlobal.ArenaRankOpen) mode_change3_id = 1281;
		} else if(enumShopType == SHOP_TYPE.DUEL) {
			if(AppGlobal.ArenaRaidOpen) mode_change2_id = 1237;
			if(AppGlobal.ArenaDebrisRaidOpen) mode_change3_id = 1240;
		}

		// The label text is looked up in MLTable by the chosen id.
		if(mode_change1_id != 65535) {
			buttonModeChange.gameObject.SetActive(true);
			SpriteText text = buttonModeChange.gameObject.GetComponentInChildren<SpriteText>();
			text.Text = MLTable.GetString(mode_change1_id);
		}
		if(mode_change2_id != 65535) {
			buttonModeChange2.gameObject.SetActive(true);
			SpriteText text = buttonModeChange2.gameObject.GetComponentInChildren<SpriteText>();
			text.Text = MLTable.GetString(mode_change2_id);
		}
		if(mode_change3_id != 65535) {
			buttonModeChange3.gameObject.SetActive(true);
			SpriteText text = buttonModeChange3.gameObject.GetComponentInChildren<SpriteText>();
			text.Text = MLTable.GetString(mode_change3_id);
		}

		// ポイント・タイトル表示切り替え
		if(enumShopType == SHOP_TYPE.DEBRIS) {
			// These branches only activate. Hiding the other titles and list headers is left to
			// ResetView.
			textPointTitleDebris.gameObject.SetActive(true);

			objectListTitleN.SetActive(false);
			objectListTitleD.SetActive(true);
			objectListTitleM.SetActive(false);
		}
		else
		if(enumShopType == SHOP_TYPE.MEDAL) {
			textPointTitleMedal.gameObject.SetActive(true);
			
			objectListTitleN.SetActive(false);
			objectListTitleD.SetActive(false);
			objectListTitleM.SetActive(true);
		}
		else
		if(enumShopType == SHOP_TYPE.DUEL) {
			textPointTitleDuel.gameObject.SetActive(true);

			objectListTitleN.SetActive(true);
			objectListTitleD.SetActive(false);
			objectListTitleM.SetActive(false);
		}
		else {
			// NORMAL and NONE share the normal title and the normal list header.
			textPointTitleNormal.gameObject.SetActive(true);

			objectListTitleN.SetActive(true);
			objectListTitleD.SetActive(false);
			objectListTitleM.SetActive(false);
		}
		textPoint.Text = numPoint.ToString();
		
		// リスト選定
		UpdateListPage(0);

		// サーバガード終了
		LoadingUnlock();

		// 開始終了関数が呼ばれない状態なので設置
		isStarted = true;
	}

	public override void GetServerMessageError(string _request_url, int _error_code) {}

	public override void OnDestoryCommonMenuBase(string _next_scene_name) {
	}

	public override void ExitFatalError(bool _is_fatal_error_application) {}

	/// <summary>
	/// Starts the shop music when the component wakes, before CoStart runs.
	/// </summary>
	public void Awake()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_010);
	}

	// 開始
	public override IEnumerator CoStart() {

		// The mode and URL prefix come from how the arena was entered: DebrisRaid gives DEBRIS
		// with ArenaPoint, Medal gives MEDAL with Coin, Rank, Event and Free give DUEL with
		// RankArena, and anything else gives NORMAL with ArenaPoint.
		AppGlobal.ArenaTransition arena_type = AppGlobal.GetArenaTransition();

		// 値初期化
		listGoods			= new SortedList<int, APS_ListItemC.GoodsInfo>();

		// タイプ設置
		if(arena_type == AppGlobal.ArenaTransition.DebrisRaid) {
			enumShopType	= SHOP_TYPE.DEBRIS;
			stringJsonHeader = "ArenaPoint";
		} else if(arena_type == AppGlobal.ArenaTransition.Medal) {
			enumShopType	= SHOP_TYPE.MEDAL;
			stringJsonHeader = "Coin";
		} else if(arena_type == AppGlobal.ArenaTransition.Rank ||
				  arena_type == AppGlobal.ArenaTransition.Event ||
				  arena_type == AppGlobal.ArenaTransition.Free) {
			enumShopType	= SHOP_TYPE.DUEL;																					// Duel
			stringJsonHeader = "RankArena";
		} else {
			// 通常扱い
			enumShopType	= SHOP_TYPE.NORMAL;
			stringJsonHeader = "ArenaPoint";
		}

		// バックキー押下処理を退避
		QuitManager.PushBackDelegate();

		// バックキー押下処理をセットする
		QuitManager.RegisterBackDelegate(TapBack);

		// サーバ通信
		SendServerMessage(stringJsonHeader + "Shop.do", ServerConst.RESPONSE_TYPE.SimArenaPrize, 0);

		// 表示リセット
		ResetView(false);
		yield return null;
	}

	/// <summary>
	/// メインループ
	/// </summary>
	public override void OnBeginMainLoop() {
	}

	public int GetPoint() {
		return numPoint;
	}

	/// <summary>
	/// リスト表示変更
	/// </summary>
	/// <param name="_num_page_index"></param>
	private void UpdateListPage(int _num_page_index) {
		// 表示ページを変更
		numPageIndex	= _num_page_index;

		// The page is rebuilt from scratch: the old page's rows are cleared before the new ones
		// are added.
		scriptScrollList.ClearList(true);
		
		// 現在のページに対応するリストのみ拾う
		int data_page = -numPageIndex*numPageItexMax;
		// data_page starts at minus page index times page size and counts up once per entry, so
		// only entries whose count lands from 0 to 19 are built. For page index 1 that is the 21st
		// to 40th keys in sorted order.
		foreach(KeyValuePair<int, APS_ListItemC.GoodsInfo> pair in listGoods) {
			if(0 <= data_page && data_page < numPageItexMax) {
				// Each row is built by its own GoodsInfo, given this screen and the entry's key.
				GameObject object_item = pair.Value.MakeObject(this, pair.Key);
				scriptScrollList.AddItem(object_item);
			}
			data_page ++;
		}

		// リストスライダー調整
		scriptListSlider.AdjustSlider();
		// ページ数表示
		textListPageNumber.Text = (numPageIndex+1)+"/"+numPageIndexMax;
	}

	/// <summary>
	/// Hides titles, list headers and mode buttons, empties the list and listGoods, and blanks the
	/// page and point text. With true it also takes the loading lock, which GetServerMessage
	/// releases after drawing the next reply.
	/// </summary>
	private void ResetView(bool _is_stop_control) {
		// リスト無効化
		objectListTitleN.SetActive(false);
		objectListTitleD.SetActive(false);
		objectListTitleM.SetActive(false);
		textPointTitleNormal.gameObject.SetActive(false);
		textPointTitleDebris.gameObject.SetActive(false);
		textPointTitleMedal.gameObject.SetActive(false);
		textPointTitleDuel.gameObject.SetActive(false);
		buttonModeChange.gameObject.SetActive(false);
		buttonModeChange2.gameObject.SetActive(false);
		buttonModeChange3.gameObject.SetActive(false);
		// リスト削除
		scriptScrollList.ClearList(true);
		// リストスライダー調整
		scriptListSlider.AdjustSlider();
		// 配列削除
		listGoods.Clear();
		// 表示変更
		textListPageNumber.Text = "-/-";
		textPoint.Text = string.Empty;
		// コントロールロック
		if(_is_stop_control)
			LoadingLock();
	}

	/// <summary>
	/// The sort key goes out as the supplement value, which SetServerMessage uses to find the goods
	/// in listGoods. The view is then cleared, and with true it is locked until the reply.
	/// </summary>
	public void TryBuy(int _num_sort_value) {
		SendServerMessage(stringJsonHeader + "ShopBuy.do", ServerConst.RESPONSE_TYPE.SimArenaPrize, _num_sort_value);
		ResetView(true);
	}

	/// <summary>
	/// The medal shop uses Coin, duel uses RankArena, and normal and DEBRIS share ArenaPoint. For
	/// ArenaPoint requests SetServerMessage posts enumShopType as the type field, so the server can
	/// tell normal from DEBRIS.
	/// </summary>
	protected void TapChangeMode(SHOP_TYPE _new_type) {
		enumShopType = _new_type;
		if(_new_type == SHOP_TYPE.MEDAL) stringJsonHeader = "Coin";
		else if(_new_type == SHOP_TYPE.DUEL ) stringJsonHeader = "RankArena";
		else stringJsonHeader = "ArenaPoint";
		SendServerMessage(stringJsonHeader + "Shop.do", ServerConst.RESPONSE_TYPE.SimArenaPrize, 0);
		ResetView(true);
	}

	private void TapChangeMode() {
		// Taps are ignored while the loading lock is held.
		if(IsLoadingLocked()) return;

		switch(enumShopType)
		{
		// The first button toggles between medal and normal: medal goes to normal, and every other
		// mode goes to medal.
		case SHOP_TYPE.MEDAL:
			TapChangeMode(SHOP_TYPE.NORMAL);
			break;
		default:
			TapChangeMode(SHOP_TYPE.MEDAL);
			break;
		}
	}
	private void TapChangeMode2() {
		if(IsLoadingLocked()) return;

		// From DEBRIS or duel this goes to normal; from normal, NONE or medal it goes to DEBRIS.
		switch(enumShopType)
		{
		case SHOP_TYPE.DEBRIS:
			TapChangeMode(SHOP_TYPE.NORMAL);
			break;
		case SHOP_TYPE.DUEL:
			TapChangeMode(SHOP_TYPE.NORMAL);
			break;
		default:
			TapChangeMode(SHOP_TYPE.DEBRIS);
			break;
		}
	}
	private void TapChangeMode3() {
		if(IsLoadingLocked()) return;

		// DEBRIS and duel swap with each other; every other mode goes to duel.
		switch(enumShopType)
		{
		case SHOP_TYPE.DEBRIS:
			TapChangeMode(SHOP_TYPE.DUEL);
			break;
		case SHOP_TYPE.DUEL:
			TapChangeMode(SHOP_TYPE.DEBRIS);
			break;
		default:
			TapChangeMode(SHOP_TYPE.DUEL);
			break;
		}
	}

	/// <summary>
	/// 戻る
	/// </summary>
	private void TapBack() {
		// バックキー押下処理も一緒に戻しちゃう。
		QuitManager.UnregisterBackDelegate(TapBack);

		// 退避した押下処理を戻す
		QuitManager.PopBackDelegate();

		// メダルモードなら戻る
		if(enumShopType == SHOP_TYPE.MEDAL) {
			// Before leaving, the back handler is removed and the one saved in CoStart is
			// restored. The medal shop then returns to City; every other mode sets the arena
			// transition to Rank and returns to ArenaTop.
			StartCoroutine(CoExitScene("City", false, true));
		}
		else {
			// ポイント・決闘モードなら決闘場に戻る
			AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Rank);
			StartCoroutine(CoExitScene("ArenaTop", false, true));
		}
	}

	/// <summary>
	/// リスト表示変更
	/// </summary>
	private void TapTopPage() {
		// The first-page and previous-page buttons do nothing on page one.
		if(0 < numPageIndex) UpdateListPage(0);
	}
	private void TapBeforePage() {
		if(0 < numPageIndex) UpdateListPage(numPageIndex-1);
	}
	private void TapNextPage() {
		// numPageIndexMax is at least 1, so with a single page the next and last buttons never
		// redraw. Last jumps straight to index numPageIndexMax-1.
		if(numPageIndex+1 < numPageIndexMax) UpdateListPage(numPageIndex+1);
	}
	private void TapLastPage() {
		if(numPageIndex+1 < numPageIndexMax) UpdateListPage(numPageIndexMax-1);
	}

	/// <summary>
	/// Takes a key from an item row and lets that GoodsInfo entry handle its own detail view. A key
	/// missing from listGoods, as after ResetView, throws KeyNotFoundException.
	/// </summary>
	public void OpenDetailDialog(int _num_sort_value) {
		listGoods[_num_sort_value].OpenDetailDialog(this, _num_sort_value);
	}
	/// <summary>
	/// Same key lookup, used for the purchase confirmation.
	/// </summary>
	public void OpenTryBuyDialog(int _num_sort_value) {
		listGoods[_num_sort_value].OpenTryBuyDialog(this, _num_sort_value);
	}

}
