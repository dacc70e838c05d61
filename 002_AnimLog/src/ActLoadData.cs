/*
 * Loads the tables lazily. The first getter call creates a GameObject carrying this component,
 * overwrites its arrays from the JSON text asset and keeps it across scene loads. Each getter
 * turns its id into an index and passes the array to GetRow for the range check. Player motions
 * use a flat job-by-state index, and model paths come from a separate name table.
 */
using UnityEngine;

/// <summary>
/// The action game's data tables, held by one object made on first use with the tables of the
/// "ActLoadData" resource (the prefab's fields, kept as JSON) and kept until InstanceRelease. Each
/// getter takes a table's id and gives its row, or null for an id outside the table.
/// </summary>
public class ActLoadData : MonoBehaviour
{
	/// <summary>
	/// This name is both the GameObject's name and the Resources path, so the asset must be
	/// loadable as "ActLoadData" from a Resources folder.
	/// </summary>
	private	const	string	RESOURCE_NAME = "ActLoadData";

	public	ActEffectPlayData[]		m_effect_play_pl;		//	プレイヤーのエフェクト再生
	public	ActEffectPlayData[]		m_effect_play_en;		//	雑魚敵のエフェクト再生
	public	ActEffectPlayData[]		m_effect_play_enb;		//	ボスのエフェクト再生

	public	ActTowerData[]		m_tower;		//	塔
	public	ActStageData[]		m_stage;		//	フロア
	public	ActPlacementData[]		m_placement;		//	配置
	public	ActPlacementEnData[]		m_placement_en;		//	雑魚敵の配置
	public	ActCameraData[]		m_camera;		//	カメラ
	public	ActPlayerData[]		m_player;		//	プレイヤーの職業
	public	ActPlayerSkillData[]		m_player_skill;		//	プレイヤーのスキル
	public	ActEnemyData[]		m_enemy;		//	雑魚敵
	public	ActEnemyBossData[]		m_enemy_boss;		//	ボス
	public	ActAiEnbData[]		m_enemy_boss_ai;		//	ボスのAI
	public	ActAttackData[]		m_attack_pl;		//	プレイヤーの攻撃
	public	ActAttackHitData[]		m_attack_pl_hit;		//	プレイヤーの攻撃ヒット
	public	ActAttackData[]		m_attack_en;		//	雑魚敵の攻撃
	public	ActAttackHitData[]		m_attack_en_hit;		//	雑魚敵の攻撃ヒット
	public	ActAttackData[]		m_attack_enb;		//	ボスの攻撃
	public	ActAttackHitData[]		m_attack_enb_hit;		//	ボスの攻撃ヒット
	public	ActAttackFlyData[]		m_attack_fly;		//	飛び道具
	public	ActMotionEnemyData[]		m_motion_en;		//	雑魚敵のモーション
	public	ActMotionEnemyBossData[]		m_motion_enb;		//	ボスのモーション
	public	ActStatusChangeData[]		m_status_change;		//	状態変化
	public	ActMotionPlayerData[]		m_motion_pl;		//	プレイヤーのモーション（職業×状態）
	public	ActPlayerLvData[]		m_player_lv;		//	テスト用プレイヤーレベル

	/// <summary>
	/// Unity's overloaded == also treats a destroyed component as null, so if this object has been
	/// destroyed, the next getter builds a new one.
	/// </summary>
	private	static	ActLoadData		s_instance = null;

	//--------------------------------------------------
	private static ActLoadData GetInstance()
	{
		if (s_instance == null) {
			// The component is added before the JSON is applied, so anything that runs on it while
			// it is being added sees empty tables.
			GameObject obj = new GameObject(RESOURCE_NAME);
			s_instance = obj.AddComponent<ActLoadData>();
			// The tables are the prefab's serialized fields, shipped as JSON.
			TextAsset tables = Resources.Load(RESOURCE_NAME, typeof(TextAsset)) as TextAsset;
			if (tables != null) {
				// FromJsonOverwrite writes only the fields named in the text onto the existing
				// component. Fields not in the JSON keep their current values.
				JsonUtility.FromJsonOverwrite(tables.text, s_instance);
			}
			DontDestroyOnLoad(obj);
		}
		return s_instance;
	}

	//--------------------------------------------------
	//	読み込んだデータを捨てる（次に使う時に読み直す）
	public static void InstanceRelease()
	{
		if (s_instance != null) {
			// Destroy takes effect later in the frame. Because s_instance is cleared at once, a
			// getter called after this builds a fresh object.
			Destroy(s_instance.gameObject);
			s_instance = null;
		}
	}

	//--------------------------------------------------
	private static T GetRow<T>(T[] _table, int _id) where T : class
	{
		// Returns null for a missing table, a negative id or an id past the end. For example, id 5
		// on a table of 5 rows gives null.
		if (_table == null || _id < 0 || _id >= _table.Length) {
			return null;
		}
		return _table[_id];
	}

	//--------------------------------------------------
	public static ActEffectPlayData GetActEffectPlayPlayerData(ACT_EFFECT_PLAY_PL _id)
	{
		return GetRow(GetInstance().m_effect_play_pl, (int)_id);
	}
	public static ActEffectPlayData GetActEffectPlayEnemyData(ACT_EFFECT_PLAY_EN _id)
	{
		return GetRow(GetInstance().m_effect_play_en, (int)_id);
	}
	public static ActEffectPlayData GetActEffectPlayEnemyBossData(ACT_EFFECT_PLAY_ENB _id)
	{
		return GetRow(GetInstance().m_effect_play_enb, (int)_id);
	}
	public static ActTowerData GetActTowerData(ACT_TOWER _id)
	{
		return GetRow(GetInstance().m_tower, (int)_id);
	}
	public static ActStageData GetActStageData(int _id)
	{
		return GetRow(GetInstance().m_stage, (int)_id);
	}
	public static ActPlacementData GetActPlacementData(int _id)
	{
		return GetRow(GetInstance().m_placement, (int)_id);
	}
	public static ActPlacementEnData GetActPlacementEnemyData(ACT_PLACEMENT_EN _id)
	{
		return GetRow(GetInstance().m_placement_en, (int)_id);
	}
	public static ActCameraData GetActCameraData(ACT_CAMERA _id)
	{
		return GetRow(GetInstance().m_camera, (int)_id);
	}
	public static ActPlayerData GetActPlayerData(ACT_PL_JOB _id)
	{
		return GetRow(GetInstance().m_player, (int)_id);
	}
	public static ActPlayerSkillData GetActPlayerSkillData(ACT_PL_SKILL _id)
	{
		return GetRow(GetInstance().m_player_skill, (int)_id);
	}
	public static ActEnemyData GetActEnemyData(ACT_EN_JOB _id)
	{
		return GetRow(GetInstance().m_enemy, (int)_id);
	}
	public static ActEnemyBossData GetActEnemyBossData(ACT_ENB_JOB _id)
	{
		return GetRow(GetInstance().m_enemy_boss, (int)_id);
	}
	public static ActAiEnbData GetActEnemyBossAiData(ACT_ENB_AI _id)
	{
		return GetRow(GetInstance().m_enemy_boss_ai, (int)_id);
	}
	public static ActAttackData GetActAttackPlayerData(ACT_ATTACK_PL _id)
	{
		return GetRow(GetInstance().m_attack_pl, (int)_id);
	}
	public static ActAttackHitData GetActAttackPlayerHitData(ACT_ATTACK_PL_HIT _id)
	{
		return GetRow(GetInstance().m_attack_pl_hit, (int)_id);
	}
	public static ActAttackData GetActAttackEnemyData(ACT_ATTACK_EN _id)
	{
		return GetRow(GetInstance().m_attack_en, (int)_id);
	}
	public static ActAttackHitData GetActAttackEnemyHitData(ACT_ATTACK_EN_HIT _id)
	{
		return GetRow(GetInstance().m_attack_en_hit, (int)_id);
	}
	public static ActAttackData GetActAttackEnemyBossData(ACT_ATTACK_ENB _id)
	{
		return GetRow(GetInstance().m_attack_enb, (int)_id);
	}
	public static ActAttackHitData GetActAttackEnemyBossHitData(ACT_ATTACK_ENB_HIT _id)
	{
		return GetRow(GetInstance().m_attack_enb_hit, (int)_id);
	}
	public static ActAttackFlyData GetActAttackFlyData(int _id)
	{
		return GetRow(GetInstance().m_attack_fly, (int)_id);
	}
	public static ActMotionEnemyData GetActMotionEnemyData(ACT_MOTION_EN_STATE _id)
	{
		return GetRow(GetInstance().m_motion_en, (int)_id);
	}
	public static ActMotionEnemyBossData GetActMotionEnemyBossData(ACT_MOTION_ENB_STATE _id)
	{
		return GetRow(GetInstance().m_motion_enb, (int)_id);
	}
	public static ActStatusChangeData GetActStatusChangeData(ACT_STATUS_CHANGE _id)
	{
		return GetRow(GetInstance().m_status_change, (int)_id);
	}
	// The player motions stand job after job, each job's in the order of the states.
	public static ActMotionPlayerData GetActMotionPlayerData(ACT_MOTION_PL_STATE _state, ACT_PL_JOB _job)
	{
		// The state is checked here because a state out of range would not fail GetRow but would
		// read another job's rows.
		if (_state < 0 || _state >= ACT_MOTION_PL_STATE.NUM) {
			return null;
		}
		// The index is job × NUM + state. For example, if NUM were 10, job 2 and state 3 would
		// read row 23.
		return GetRow(GetInstance().m_motion_pl, (int)_job * (int)ACT_MOTION_PL_STATE.NUM + (int)_state);
	}
	//	テスト用レベルの職業と装備をプレイヤーの読み込みパラメータに写す
	public static void GetActPlayerLvData(ref ActLoadParamPlayer _param, ACT_PLAYER_LEVEL _level)
	{
		ActPlayerLvData data = GetRow(GetInstance().m_player_lv, (int)_level);
		// An unknown level leaves the caller's parameters untouched.
		if (data == null) {
			return;
		}
		_param.actplay_job_id = data.actplay_job_id;
		_param.buki_l_lv = data.buki_l_lv;
		_param.buki_r_lv = data.buki_r_lv;
		_param.model_lv = data.model_lv;
		// The row's ActParamData object itself is stored here, not a copy.
		_param.param = data.param;
	}
	//	モデルのリソースパス
	public static string GetFilePath(ACT_MDL_ID _id)
	{
		int index = (int)_id;
		// The enum value indexes the name table directly, so the order of ACT_MDL_ID must match
		// s_act_model_name_tbl. An unknown id gives null instead of a path.
		if (index < 0 || index >= CActModelName.s_act_model_name_tbl.Length) {
			return null;
		}
		return CActModelName.s_act_model_name_tbl[index];
	}
}
