/*
 * Load finds each floor object by name and sorts that floor's children into the eye position table
 * and the treasure box and heal stone lists, recording the floor number on each item. Init and
 * SetNoUseFloor then show only the floor in play and the floors next to it. IsClearStage checks
 * ActMain's enemy and boss lists. SetFlagTreBox and SetFlagHealStone mark every item and turn its
 * object on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The floors of the tower being played: one object a floor under the stage object (named
/// "Floor" and the floor number from 0), each holding the point the camera looks at when its door
/// opens ("EyePos"), treasure boxes ("TreBox", the kind after an underscore) and heal stones
/// ("HealStone"). Only the floor in play and the ones next to it are shown.
/// </summary>
public class CActStage
{
	public	GameObject[]		m_floor_obj				= null;
	public	GameObject[]		m_stage_eye_pos_obj		= null;		// 扉が開く時のカメラの注視点（階ごと）
	public	ActStageItem[]		m_trebox				= null;		// 宝箱
	public	ActStageItem[]		m_heal_stone			= null;		// 回復石
	/// <summary>
	/// Init resets it to 0.
	/// </summary>
	public	int					m_attack_uniq			= 0;		// 床ダメージの攻撃番号

	//--------------------------------------------------
	public void Load(ACT_TOWER tower_id)
	{
		ActTowerData tower_data = ActLoadData.GetActTowerData(tower_id);
		// The floor count is the number of stage ids in the tower data; with no tower data there
		// are no floors and both item lists end up empty.
		int floor_max = (tower_data != null && tower_data.stage_id != null ? tower_data.stage_id.Length : 0);
		m_floor_obj = new GameObject[floor_max];
		m_stage_eye_pos_obj = new GameObject[floor_max];
		List<ActStageItem> trebox = new List<ActStageItem>();
		List<ActStageItem> heal_stone = new List<ActStageItem>();
		for (int i = 0; i < floor_max; i++) {
			// GameObject.Find searches the whole scene for active objects named Floor0, Floor1 and
			// so on; a floor not found stays null and adds no items.
			GameObject floor = GameObject.Find("Floor" + i);
			m_floor_obj[i] = floor;
			if (floor == null) {
				continue;
			}
			// Only direct children are checked, each by its name prefix in this order.
			foreach (Transform child in floor.transform) {
				string name = child.gameObject.name;
				if (name.StartsWith("EyePos")) {
					m_stage_eye_pos_obj[i] = child.gameObject;
				} else if (name.StartsWith("TreBox")) {
					trebox.Add(CreateItem(child.gameObject, i));
				} else if (name.StartsWith("HealStone")) {
					heal_stone.Add(CreateItem(child.gameObject, i));
				}
			}
		}
		m_trebox = trebox.ToArray();
		m_heal_stone = heal_stone.ToArray();
	}

	//--------------------------------------------------
	private static ActStageItem CreateItem(GameObject obj, int kaisou)
	{
		ActStageItem item = new ActStageItem();
		item.m_model = new CModel();
		item.m_model.m_mdl = obj;
		item.m_model.m_renderer = obj.GetComponentInChildren<Renderer>();
		item.m_kaisou = kaisou;
		// The kind is the number after the last underscore, so TreBox_3 gives 3; with no
		// underscore or no number after it, m_type keeps its default.
		int sep = obj.name.LastIndexOf('_');
		int type = 0;
		if (sep >= 0 && int.TryParse(obj.name.Substring(sep + 1), out type)) {
			item.m_type = type;
		}
		return item;
	}

	//--------------------------------------------------
	public void Init(ACT_TOWER tower_id, int kaisou)
	{
		m_attack_uniq = 0;
		SetNoUseFloor(tower_id, kaisou);
	}

	//--------------------------------------------------
	public void Exec(ACT_TOWER tower_id, int kaisou)
	{
	}

	//--------------------------------------------------
	//	今の階と上下の階だけを表示する
	public void SetNoUseFloor(ACT_TOWER tower_id, int kaisou)
	{
		if (m_floor_obj == null) {
			return;
		}
		for (int i = 0; i < m_floor_obj.Length; i++) {
			if (m_floor_obj[i] != null) {
				// Floors kaisou-1 to kaisou+1 are shown: on floor 0 that is floors 0 and 1, on
				// floor 4 it is floors 3 to 5.
				m_floor_obj[i].SetActive(i >= kaisou - 1 && i <= kaisou + 1);
			}
		}
	}

	//--------------------------------------------------
	//	敵もボスも残っていなければクリア
	public bool IsClearStage()
	{
		// Any live enemy or boss means the floor is not cleared; missing or empty lists count as
		// cleared.
		if (ActMain.m_enemy != null) {
			foreach (CActEnemy enemy in ActMain.m_enemy) {
				if (enemy != null && enemy.IsCalc_live()) {
					return false;
				}
			}
		}
		if (ActMain.m_boss != null) {
			foreach (CActEnemyBoss boss in ActMain.m_boss) {
				if (boss != null && boss.IsCalc_live()) {
					return false;
				}
			}
		}
		return true;
	}

	//--------------------------------------------------
	//	宝箱を全部取れるようにする
	public void SetFlagTreBox()
	{
		SetFlag(m_trebox);
	}

	//--------------------------------------------------
	//	回復石を全部取れるようにする
	public void SetFlagHealStone()
	{
		SetFlag(m_heal_stone);
	}

	//--------------------------------------------------
	private static void SetFlag(ActStageItem[] items)
	{
		if (items == null) {
			return;
		}
		foreach (ActStageItem item in items) {
			// The flag is set even when the item has no model object.
			item.m_flag = true;
			if (item.m_model != null && item.m_model.m_mdl != null) {
				item.m_model.m_mdl.SetActive(true);
			}
		}
	}

	//--------------------------------------------------
	public void Release()
	{
		m_floor_obj = null;
		m_stage_eye_pos_obj = null;
		m_trebox = null;
		m_heal_stone = null;
	}
}
