/*
 * Row for a monster unit. GoodsDetail parses the monster from the goods JSON and fills a row made
 * from the Unit prefab. UpdateView loads a mini monster card under objectMonsterIcon, shows held
 * and total counts, and fills the info rows with title, content and the first skill's name.
 * OnDestroy removes the card the row made. The detail action opens the unit card window for the
 * parsed monster, and buying goes through the common confirmation.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;

[AddComponentMenu("Scripts/Arena/PointShop/ListItemN_Unit")]
/// <summary>
/// ポイント交換子ユニット
/// </summary>
public class APS_ListItemN_Unit : APS_ListItemN_ {
	public GameObject		objectMonsterIcon;
	public SpriteText		textNum;

	protected GameObject					prefabMonsterIcon;
	protected CardMiniMonsterInitializeScript	scriptMonsterIcon;

	public override void UpdateView(APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top) {
		GoodsDetail		gd;
		// The cast requires the entry's detail to be this class's GoodsDetail; any other type
		// throws InvalidCastException.
		gd = (GoodsDetail)_data_top.goodsDetail;

		base.UpdateView(_script_top, _script_child, _data_top);

		// The card is kept in prefabMonsterIcon so that OnDestroy can destroy it along with the
		// row.
		prefabMonsterIcon	= Instantiate(ResourceManager.Load("SIM/CardMini/Prefabs/MonsterCardMiniPrefab") as GameObject) as GameObject;
		scriptMonsterIcon	= prefabMonsterIcon.GetComponent<CardMiniMonsterInitializeScript>();
		// The card is parented first and then its localPosition is zeroed, which centres it on
		// objectMonsterIcon.
		scriptMonsterIcon.transform.parent			= objectMonsterIcon.transform;
		scriptMonsterIcon.transform.localPosition	= Vector3.zero;
		scriptMonsterIcon.Initialize(gd.data);

		textNum.Text		= MakeString_NumInventory(_data_top.numInventory, _data_top.numTotal);

		MonsterSkillDataBase.Skill	skill;
		// Reads skills[0], so the monster needs at least one skill or this line throws.
		skill				= AppGlobal.GetMonsterSkill(gd.data.skills[0].id);
		scriptParent.UpdateView_textInfo(0, _data_top.stringTitle);
		scriptParent.UpdateView_textInfo(1, _data_top.stringContent);
		scriptParent.UpdateView_textInfo(2, skill.name);
		scriptParent.UpdateView_textInfo(3, string.Empty);
	}

	private void OnDestroy() {
		Destroy(prefabMonsterIcon);
		prefabMonsterIcon		= null;
		scriptMonsterIcon		= null;
	}

	public class GoodsDetail : APS_ListItemN_.GoodsDetail {
		public SIM_Monster data;

		public override void ReadJSON(Dictionary<string, object> _dic_goods) {
			// Expects a monster object under the key monster; data is filled through the out
			// parameter.
			ServerUtility.Parse_SIM_Monster(_dic_goods["monster"] as Dictionary<string, object>, out data);
		}

		public override void MakeObject(ArenaPointShopApplication _application, APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top) {
			GameObject				object_child;
			APS_ListItemN_Unit	script_child;

			object_child	= Instantiate(_application.objectListItemN_Unit) as GameObject;
			script_child	= object_child.GetComponent<APS_ListItemN_Unit>();

			script_child.UpdateView(_script_top, _script_child, _data_top);
		}

		public override void OpenDetailDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent) {
			GameObject				object_dialog;
			MonsterCardWindowScript	script_dialog;

			// 詳細を出す
			object_dialog = Instantiate(_application.prefabDetailUnit) as GameObject;
			script_dialog = object_dialog.GetComponent<MonsterCardWindowScript>();
			// Each tap creates a new window instance, activates it, and then passes the parsed
			// monster with null as the second argument.
			object_dialog.SetActive(true);
			script_dialog.OpenWindow(this.data, null);
		}

		public override void OpenTryBuyDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent, int _num_id) {
			// The list key passed in is kept by the confirm dialog, which hands it to TryBuy on
			// OK.
			_application.dialogCheckBuy.OpenDialog_NormalCommon(_num_id, _data_parent.numPrice, _data_parent.stringTitle);
		}
	}
}
