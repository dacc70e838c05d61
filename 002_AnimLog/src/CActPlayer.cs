/*
 * Builds and runs a player character in the order constructor, Load, Init, then Exec once per
 * frame, with Release at the end. Load and Init take the job's model and data from ActLoadData.
 * Every motion change goes through SetForceActMotionState, which reads that job's motion table for
 * the length, effect and next state that ExeMotionState then follows. Exec reads the pad only for
 * the slot equal to ActDef.m_self_id, and while hit points are zero it only ages hit-stop, keeps
 * the model still and lets the fall motion finish. All four SetDamage overloads hand the hit to
 * ActDamageApply, then pick a flinch or a fall from the hit points before and after; the Event_
 * methods change hit points, existence and visibility directly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A player character of the action game (m_index is its player slot). It is loaded with the model
/// of its job, placed on a floor, and each frame runs its status changes, movement, attacks, damage,
/// model, motion, SP, skills, charge and guard. The own player (CActPlayerSelf) is moved by the pad
/// (the stick or the arrow keys walk it the way the camera looks, the first attack button swings at
/// the nearest enemy), the others (CActPlayerFriend) by the events of their owners, a ghost
/// (CActPlayerGhost) by its AI. A hit makes it flinch; at no hit points it falls, and once down it
/// waits to be revived.
/// </summary>
public class CActPlayer : CActCharaBase
{
	/// <summary>
	/// Size of each of the four per-slot skill arrays below; the constructor and GetNowSkillInfo
	/// loop over this many slots.
	/// </summary>
	public const int	SKILL_STOCK_MAX		= 7;		// スキルのストック数
	/// <summary>
	/// IsGuard compares the absolute angle gap with this limit inclusively, so up to 90 degrees
	/// either side still guards.
	/// </summary>
	public const float	GUARD_ANGLE			= 90.0f;	// 正面からこの角度以内ならガード
	/// <summary>
	/// ExeSP adds one point per second up to this cap, so SP fills from empty in 100 seconds.
	/// </summary>
	public const float	SP_MAX				= 100.0f;

	public	ACT_PL_SKILL[]			m_skill_stock		= new ACT_PL_SKILL[SKILL_STOCK_MAX];	// ストックにあるスキル
	public	ACT_PL_SKILL[]			m_skill_id			= new ACT_PL_SKILL[SKILL_STOCK_MAX];	// 使えるスキル
	public	int[]					m_skill_effect		= new int[SKILL_STOCK_MAX];				// スキルの効果値
	public	ACT_SKILL_NUM_TYPE[]	m_skill_num_type	= new ACT_SKILL_NUM_TYPE[SKILL_STOCK_MAX];
	public	ACT_SKILL_SET_TYPE		m_skill_set_type	= ACT_SKILL_SET_TYPE.TYPE_1;
	public	ACT_CHARA_TYPE			m_last_ch_type		= ACT_CHARA_TYPE.NONE;		// 最後に狙った相手
	public	int						m_last_en_idx		= -1;
	public	int						m_tgt_enemy_id		= -1;
	public	bool					isValidBadStatus	= true;			// 状態異常にかかる
	public	float					numPushRadius		= 0.5f;			// 押し合いの半径
	public	float					m_angry_timer		= 0.0f;
	/// <summary>
	/// SetHit adds one for every hit other than a miss, and m_att_hit_uniq holds that hit's attack
	/// number.
	/// </summary>
	public	int						m_att_hit_sign		= 0;			// 攻撃が当たった印
	public	int						m_att_hit_uniq		= 0;			// 当たった攻撃の番号
	public	float					m_bostock			= 0.0f;			// ボス用のゲージ
	public	int						m_damage_sp_defense_uniq_idx = 0;
	public	ActJumpAttackCtrl		m_jump_att_ctrl		= new ActJumpAttackCtrl();
	public	ActVelocFlow			m_veloc_flow		= new ActVelocFlow();
	public	Vector3					m_move_sync_dist	= Vector3.zero;	// 同期位置とのずれ
	public	float					m_near_wait_timer	= 0.0f;
	public	float					m_timer				= 0.0f;
	public	float					ratio_time			= 1.0f;
	public	float					m_sp				= 0.0f;
	public	bool					m_guard				= false;
	public	bool					m_draw_flag			= true;
	public	bool					m_setudan			= false;		// 接続が切れた
	public	Vector3					reg_sp_skill_dist	= Vector3.zero;
	public	Vector3					m_debug_jump_vec	= Vector3.zero;
	public	Vector3					m_debug_neck_posin	= Vector3.zero;
	public	Vector3					m_debug_match_startposin = Vector3.zero;
	/// <summary>
	/// Set once when the fall motion ends, so ActMain.SetContinueWait is called only once per fall;
	/// Init and Event_ALIVE clear it.
	/// </summary>
	private	bool					m_dead_wait			= false;		// down, waiting to be revived

	//--------------------------------------------------
	public CActPlayer(int idx)
	{
		m_index = idx;
		m_chara_type = ACT_CHARA_TYPE.PLAYER;
		// Every slot starts with no stocked and no usable skill; m_skill_effect and
		// m_skill_num_type keep their default values.
		for (int i = 0; i < SKILL_STOCK_MAX; i++) {
			m_skill_stock[i] = ACT_PL_SKILL.NONE;
			m_skill_id[i] = ACT_PL_SKILL.NONE;
		}
	}

	//--------------------------------------------------
	//	職業のモデルを読む
	public void Load(int actplay_job_id)
	{
		// Job ids start at 1 and wrap around the job count, and 0 or less falls back to job 0.
		// Example: if ACT_PL_JOB.NUM were 4, id 6 would give (6-1)%4 = job 1.
		m_job = (actplay_job_id > 0 ? (actplay_job_id - 1) % (int)ACT_PL_JOB.NUM : 0);
		LoadBase(GetModelId((ACT_PL_JOB)m_job));
	}

	//--------------------------------------------------
	private static ACT_MDL_ID GetModelId(ACT_PL_JOB job)
	{
		// The model path is built from the job's enum name in lower case, and its index in the
		// model name table is used as the model id.
		string name = "Model/Char/cp_" + job.ToString().ToLower();
		int idx = System.Array.IndexOf(CActModelName.s_act_model_name_tbl, name);
		return (ACT_MDL_ID)idx;
	}

	//--------------------------------------------------
	public void Init(float x, float y, float z, float ang)
	{
		InitBase();
		m_exist = ACT_EXIST.ON;
		m_rot_y = ang;
		m_tgt_rot_y = ang;
		m_model.m_rot_y = ang;
		// Without a loaded model object the given position is not applied, and m_model.m_pos keeps
		// its value.
		if (m_model.m_mdl != null) {
			m_model.m_mdl.transform.position = new Vector3(x, y, z);
			m_model.m_pos = m_model.m_mdl.transform.position;
		}
		// The corrected and target positions start where it stands, so the first Exec has nothing
		// to walk toward.
		m_hosei_pos = m_model.m_pos;
		m_tgt_pos = m_model.m_pos;
		// The player's parameters are the ones the run was loaded with.
		if (ActDef.act_load_param.player[m_index].param != null) {
			m_param = ActDef.act_load_param.player[m_index].param;
		}
		// Hit points start full from the loaded or already held parameters; the collision radius
		// and scale keep their values when the job has no data.
		m_hp = m_param.hp;
		ActPlayerData data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);
		if (data != null) {
			m_hit_radius = data.m_numCollisionHit;
			m_chara_scale = data.m_numModelScale;
		}
		m_dead_wait = false;
		// Forced to idle so that the motion table's idle length and effect are set up.
		SetForceActMotionState(ACT_MOTION_PL_STATE.IDLE);
	}

	//--------------------------------------------------
	public override Vector3 GetNodePos(ACT_NODE node)
	{
		// Falls back to the model's position when there are no node transforms or the node is out
		// of range, so callers always get a point.
		if (m_model.m_node_trans == null || node < 0 || (int)node >= m_model.m_node_trans.Length) {
			return m_model.m_pos;
		}
		return m_model.m_node_trans[(int)node].position;
	}
	public override Quaternion GetNodeRotation(ACT_NODE node)
	{
		// Falls back to the character's own Y facing when the node can't be read.
		if (m_model.m_node_trans == null || node < 0 || (int)node >= m_model.m_node_trans.Length) {
			return Quaternion.Euler(0.0f, m_rot_y, 0.0f);
		}
		return m_model.m_node_trans[(int)node].rotation;
	}

	//--------------------------------------------------
	//	計算するか（出ていて、モデルがある）
	public override bool IsCalc()
	{
		return m_exist == ACT_EXIST.ON && m_model.IsLoadFinish();
	}
	public override bool IsCalc_live()
	{
		return IsCalc() && m_hp > 0;
	}
	//	死んで復活を待っている
	public bool IsCalc_dead_wait()
	{
		// Same test as IsCalc but with hit points at zero or below, the opposite case to
		// IsCalc_live.
		return m_exist == ACT_EXIST.ON && m_model.IsLoadFinish() && m_hp <= 0;
	}

	//--------------------------------------------------
	//	実行(要:一つの時間に１回走らせること)
	public virtual void Exec(bool force_move_lock)
	{
		// Status changes, buffs and timers run first; only the slot matching ActDef.m_self_id
		// refills m_mani_move and m_mani_attack from the pad, and other slots keep the orders
		// already stored.
		ExeStatusChange();
		ExeEnchant();
		ExecTimer();
		if (m_index == ActDef.m_self_id) {
			SetManipulatePad();
		}
		// While down, movement runs with STOP so the model stays still, and no attack, SP, skill,
		// charge or guard step runs; the motion still advances so the fall can end and start the
		// revive wait.
		if (m_hp <= 0) {
			ExecDamage();
			ExecManiMove(m_mani_move, FORCE_LOCK.STOP);
			ExecModel(FORCE_LOCK.STOP);
			ExeMotionState();
			return;
		}
		// force_move_lock skips only the move and attack orders; hit-stop, model, motion and the
		// rest still run.
		if (!force_move_lock) {
			ExecManiMove(m_mani_move, FORCE_LOCK.OFF);
			ExecManiAttack(m_mani_attack);
		}
		ExecDamage();
		ExecModel(FORCE_LOCK.OFF);
		ExeMotionState();
		ExeSP();
		ExeSkill();
		ExecCharge();
		ExecGuard();
	}

	//--------------------------------------------------
	protected void ExeStatusChange()
	{
		ExecStatus();
		ExecStParam();
	}
	protected void ExeEnchant()
	{
		SetBuff();
	}
	protected void ExecDamage()
	{
		// Hit-stop time counts down by frame time and may end slightly below zero.
		if (m_mot_stop_time > 0.0f) {
			m_mot_stop_time -= Time.deltaTime;
		}
	}
	//--------------------------------------------------
	//	The own player's orders from the pad: the stick turned by the camera's angle, and the attack
	//	button pressed this frame.
	protected void SetManipulatePad()
	{
		// The stick direction is rotated by the camera's added Y angle, so the stick is read
		// relative to the camera; without a camera it is used as is.
		float cam_ang_y = (ActMain.m_camera != null ? ActMain.m_camera.m_add_ang_y : 0.0f);
		m_mani_move.dir = Quaternion.Euler(0.0f, cam_ang_y, 0.0f) * ActDef.m_controler;
		m_mani_move.type = MANI_MOVE_TYPE.STOP;
		m_mani_attack.button = -1;
		// Buttons 4 to 7 are checked in that order and the lowest pressed one wins; -1 means none
		// this frame.
		for (int i = 4; i <= 7; i++) {
			if (ActDef.m_act_pad.push[i]) {
				m_mani_attack.button = i;
				break;
			}
		}
	}
	//	Walks (only while standing or walking) the way of the order, at the job's speed.
	protected void ExecManiMove(ActManipulateMove mani_move, FORCE_LOCK lock_state)
	{
		// Only a FORCE_LOCK.OFF order during IDLE or WALK can walk; other motions are not
		// interrupted.
		bool can_walk = (lock_state == FORCE_LOCK.OFF &&
						(m_motion_state == (int)ACT_MOTION_PL_STATE.IDLE || m_motion_state == (int)ACT_MOTION_PL_STATE.WALK));
		Vector3 dir = new Vector3(mani_move.dir.x, 0.0f, mani_move.dir.z);
		// The target defaults to the current position, so a frame without walking has nothing to
		// walk to.
		m_tgt_pos = m_model.m_pos;
		// The dead zone is a squared length of 0.0001, that is, a stick length of 0.01.
		if (can_walk && dir.sqrMagnitude > 0.0001f) {
			ActPlayerData data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);
			// Speed scales with the stick length capped at 1: a half-tilted stick (0.5) with a job
			// speed of 4 gives 2.
			m_speed = (data != null ? data.speed : 0.0f) * Mathf.Min(1.0f, dir.magnitude);
			// The target is placed speed plus one unit ahead along the stick, so it stays ahead
			// even at very low speed.
			m_tgt_pos = m_model.m_pos + dir.normalized * (m_speed + 1.0f);
			// Atan2(x, z) gives the Y angle with 0 along +Z: a stick of (1, 0, 0) gives 90
			// degrees.
			m_tgt_rot_y = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
			// Only IDLE switches to WALK, so a WALK already playing is not restarted every frame.
			if (m_motion_state == (int)ACT_MOTION_PL_STATE.IDLE) {
				SetForceActMotionState(ACT_MOTION_PL_STATE.WALK);
			}
		} else if (m_motion_state == (int)ACT_MOTION_PL_STATE.WALK) {
			SetForceActMotionState(ACT_MOTION_PL_STATE.IDLE);
		}
		// Nothing corrects this client's own player, so the corrected position is where it stands.
		m_hosei_pos = m_model.m_mdl.transform.position;
		Move(lock_state == FORCE_LOCK.STOP ? 1 : 0, can_walk ? 0 : 1, 0, mani_move.type);
	}
	//	The first attack button swings (while standing or walking), turned to the nearest enemy.
	protected void ExecManiAttack(ActManipulateAttack mani_attack)
	{
		// Only button 4 attacks; the other buttons found by SetManipulatePad are ignored here.
		if (mani_attack.button != 4) {
			return;
		}
		// An attack already playing, a flinch or a fall can't be cut into.
		if (m_motion_state != (int)ACT_MOTION_PL_STATE.IDLE && m_motion_state != (int)ACT_MOTION_PL_STATE.WALK) {
			return;
		}
		CActCharaBase target = GetAttackTarget();
		if (target != null) {
			Vector3 dist = target.m_model.m_pos - m_model.m_pos;
			// Both the target and the current facing are set, so the swing faces the enemy at
			// once.
			m_tgt_rot_y = Mathf.Atan2(dist.x, dist.z) * Mathf.Rad2Deg;
			m_rot_y = m_tgt_rot_y;
		}
		// Movement stops and a fresh attack number is stored in slot 0, so hits of this swing can
		// be told from earlier ones.
		m_move_speed = Vector3.zero;
		SetForceActMotionState(ACT_MOTION_PL_STATE.ATTACK01);
		m_attack_uniq_set[0] = SetAttackUniqInc();
	}
	//	The enemy or boss the camera is locked on, else the nearest one standing.
	private CActCharaBase GetAttackTarget()
	{
		// A camera lock-on target wins only while it is alive and is not a player.
		if (ActMain.m_camera != null && ActMain.m_camera.m_target_chara != null && ActMain.m_camera.m_target_chara.IsCalc_live()
			&& ActMain.m_camera.m_target_chara_type != ACT_CHARA_TYPE.PLAYER) {
			return ActMain.m_camera.m_target_chara;
		}
		CActCharaBase best = null;
		float best_dist = float.MaxValue;
		// Enemies and bosses are gathered into one list and compared by squared distance, which
		// ranks them the same as distance without a square root; with none alive the result is
		// null.
		List<CActCharaBase> list = new List<CActCharaBase>();
		if (ActMain.m_enemy != null) { list.AddRange(ActMain.m_enemy); }
		if (ActMain.m_boss != null) { list.AddRange(ActMain.m_boss); }
		foreach (CActCharaBase chara in list) {
			if (chara != null && chara.IsCalc_live()) {
				float dist = (chara.m_model.m_pos - m_model.m_pos).sqrMagnitude;
				if (dist < best_dist) {
					best_dist = dist;
					best = chara;
				}
			}
		}
		return best;
	}
	//	モデルを動かす（STOPなら移動しない）
	public void ExecModel(FORCE_LOCK lock_state)
	{
		// STOP clears the speed before the model moves, so a downed player doesn't slide.
		if (lock_state == FORCE_LOCK.STOP) {
			m_move_speed = Vector3.zero;
		}
		m_model.m_rot_y = m_rot_y;
		m_model.Exec(m_move_speed);
		// The collision point follows the model's m_kosi_pos after the model has moved this frame.
		m_hit_coli_pos = m_model.m_kosi_pos;
		m_timer += Time.deltaTime;
	}
	//	A motion with a length goes on to its next state when it ends; the fall ends in waiting to
	//	be revived.
	protected void ExeMotionState()
	{
		ActMotionPlayerData data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		// Only motions with a length in the table advance, and only once the model reports the
		// motion ended; motions with no length stay until changed elsewhere.
		if (data == null || data.frame <= 0 || !m_model.IsMotionEnd()) {
			return;
		}
		// A next state from the table wins; only a DEAD motion without one ends in the revive
		// wait, started once per fall thanks to m_dead_wait.
		if (data.next_state != ACT_MOTION_PL_STATE.NONE) {
			SetForceActMotionState(data.next_state);
		} else if (m_motion_state == (int)ACT_MOTION_PL_STATE.DEAD && !m_dead_wait) {
			m_dead_wait = true;
			ActMain.SetContinueWait(m_index);
		}
	}
	protected void ExeSP()
	{
		// One SP per second, capped at SP_MAX.
		m_sp = Mathf.Min(SP_MAX, m_sp + Time.deltaTime);
	}
	protected void ExeSkill()
	{
	}
	protected void ExecCharge()
	{
		// Charge power grows by one per second while any charge state is set; StageClearInit
		// resets it.
		if (m_charge_state != ACT_CHARGE_STATE.NONE) {
			m_charge_pow += Time.deltaTime;
		}
	}
	protected void ExecGuard()
	{
	}

	//--------------------------------------------------
	//	モーション状態のデータ（職業ごとの次の状態）
	protected ActMotionPlayerState GetActMotionPlayerState(ACT_MOTION_PL_STATE state)
	{
		// Each call returns a new table with one next state per job, NONE where a job has no data
		// for this state.
		ActMotionPlayerState motion_state = new ActMotionPlayerState();
		motion_state.next_state = new ACT_MOTION_PL_STATE[(int)ACT_PL_JOB.NUM];
		for (int i = 0; i < motion_state.next_state.Length; i++) {
			ActMotionPlayerData data = ActLoadData.GetActMotionPlayerData(state, (ACT_PL_JOB)i);
			motion_state.next_state[i] = (data != null ? data.next_state : ACT_MOTION_PL_STATE.NONE);
		}
		return motion_state;
	}

	//--------------------------------------------------
	//	The motion from its start, with its length and its effect from the motion table.
	public void SetForceActMotionState(ACT_MOTION_PL_STATE state)
	{
		// Current and next state are both set, so no pending change is left over.
		m_motion_state = (int)state;
		m_next_motion_state = (int)state;
		ActMotionPlayerData data = ActLoadData.GetActMotionPlayerData(state, (ACT_PL_JOB)m_job);
		// The motion restarts with the table's frame count, or 0 when the job has no data;
		// ExeMotionState never ends a motion of length 0 by itself.
		m_model.SetMotion(data != null ? data.frame : 0);
		// An effect index below zero means no effect.
		if (data != null && data.eff_play >= 0) {
			SetEffectPlay(ACT_CHARA_TYPE.PLAYER, data.eff_play, true);
		}
	}

	//--------------------------------------------------
	//	攻撃スロットの攻撃
	public ACT_ATTACK_PL GetActAttackID(int slot)
	{
		ActMotionPlayerData data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		// Only slot 0 has an attack: the current motion's hit_type, or NONE without table data.
		if (data == null || slot != 0) {
			return ACT_ATTACK_PL.NONE;
		}
		return (ACT_ATTACK_PL)data.hit_type;
	}
	public ActAttackData GetActAttackData(ACT_ATTACK_PL at_id)
	{
		return ActLoadData.GetActAttackPlayerData(at_id);
	}
	public ActAttackData GetActAttackData(int slot)
	{
		return GetActAttackData(GetActAttackID(slot));
	}

	//--------------------------------------------------
	//	攻撃モデルの大きさ（職業の倍率）
	public float GetAtModelScaleVal()
	{
		ActPlayerData data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);
		// Scale 1 when the job has no data.
		return (data != null ? data.m_numModelScale : 1.0f);
	}

	//--------------------------------------------------
	//	今のモーションのスキル（スキルでなければ枠NONE）
	public void GetNowSkillInfo(ref ACT_SKILL_WAKU waku, ref int slot, ref ACT_PL_SKILL skill_id,
								ref ACT_SKILL_STOCK stock, ACT_MOTION_PL_STATE state)
	{
		// All outputs are reset first, so when nothing matches they read NONE, -1, NONE, NONE.
		waku = ACT_SKILL_WAKU.NONE;
		slot = -1;
		skill_id = ACT_PL_SKILL.NONE;
		stock = ACT_SKILL_STOCK.NONE;
		for (int i = 0; i < SKILL_STOCK_MAX; i++) {
			// The first slot whose usable skill has the same number as the given motion state
			// matches; stock is the slot number and waku wraps it by the ACT_SKILL_WAKU count, for
			// example slot 5 with a count of 3 gives 2.
			if (m_skill_id[i] != ACT_PL_SKILL.NONE && (int)m_skill_id[i] == (int)state) {
				slot = i;
				skill_id = m_skill_id[i];
				stock = (ACT_SKILL_STOCK)i;
				waku = (ACT_SKILL_WAKU)(i % (int)ACT_SKILL_WAKU.NUM);
				return;
			}
		}
	}

	//--------------------------------------------------
	//	向きの差がガード角度以内ならガード
	public ACT_GUARD_FLAG IsGuard(float my_rot_y, float at_rot_y)
	{
		if (!m_guard) {
			return ACT_GUARD_FLAG.OFF;
		}
		// Adding 180 to the attacker's facing makes facing the attacker head-on line up with the
		// player's own facing, so the gap measures how far it is turned away.
		float gap = Mathf.Abs(CalcKakudoGap(my_rot_y, at_rot_y + 180.0f));
		return (gap <= GUARD_ANGLE ? ACT_GUARD_FLAG.ON : ACT_GUARD_FLAG.OFF);
	}

	//--------------------------------------------------
	//	ダメージ（プレイヤーの攻撃から）
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int pl_idx, ACT_ATTACK_PL at_id, ACT_ATTACK_PL_HIT hit_id,
						int attack_uniq, float rot_y, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id)
	{
		// The hit points from before the hit let SetDamageMotion choose between a flinch and a
		// fall.
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.PLAYER, pl_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, skill_waku, skill_id);
		SetDamageMotion(hp_before);
	}
	//	ダメージ（雑魚敵の攻撃から）
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int en_idx, ACT_ATTACK_EN at_id, ACT_ATTACK_EN_HIT hit_id,
						int attack_uniq, float rot_y, bool attacker_dead)
	{
		int hp_before = m_hp;
		// Enemy and boss hits pass no skill frame and no skill.
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.ENEMY, en_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
		SetDamageMotion(hp_before);
	}
	//	ダメージ（ボスの攻撃から）
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int enb_idx, ACT_ATTACK_ENB at_id, ACT_ATTACK_ENB_HIT hit_id,
						int attack_uniq, float rot_y, bool attacker_dead)
	{
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.ENEMY_BOSS, enb_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
		SetDamageMotion(hp_before);
	}
	//	ダメージ（飛び道具から）
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, ACT_CHARA_TYPE owner_type, int owner_idx, int at_id, int hit_id,
						int attack_uniq, float rot_y, bool ignore_muteki, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id)
	{
		int hp_before = m_hp;
		// The owner type comes from the caller, so one overload serves projectiles of players,
		// enemies and bosses.
		ActDamageApply.Apply(this, ref damage_type, owner_type, owner_idx, at_id, hit_id, attack_uniq, rot_y, false, skill_waku, skill_id);
		SetDamageMotion(hp_before);
	}

	//	A hit that takes hit points makes it flinch (not under super armor); the last one fells it.
	private void SetDamageMotion(int hp_before)
	{
		// Falling comes first: only the hit that takes hit points from above zero to zero or less
		// starts DEAD, so later hits on a downed player start no motion.
		if (m_hp <= 0 && hp_before > 0) {
			m_move_speed = Vector3.zero;
			SetForceActMotionState(ACT_MOTION_PL_STATE.DEAD);
		} else if (m_hp > 0 && m_hp < hp_before && !m_st_change_time[(int)ACT_ST_SPECIAL.S_ARMOR]) {
			SetForceActMotionState(ACT_MOTION_PL_STATE.DAMAGE);
		}
	}

	//--------------------------------------------------
	//	自分の攻撃が当たった
	public void SetHit(ACT_CHARA_TYPE hit_chara_type, int hit_idx, ActAttackData at_data, ActAttackHitData hit_data, ACT_DAMAGE_TYPE damage_type)
	{
		// A miss leaves all hit records untouched.
		if (damage_type == ACT_DAMAGE_TYPE.MISS) {
			return;
		}
		m_att_hit_sign++;
		// The attack number recorded is this player's current m_attack_uniq, not one passed in.
		m_att_hit_uniq = m_attack_uniq;
		m_last_ch_type = hit_chara_type;
		m_last_en_idx = hit_idx;
	}

	//--------------------------------------------------
	public void SetEnchant()
	{
		SetBuff();
	}
	public void SetPassiveSkill()
	{
	}
	public void SetPlayerDrawFlag(bool flag)
	{
		m_draw_flag = flag;
		// The flag is stored even when there is no model object to show or hide.
		if (m_model.m_mdl != null) {
			m_model.m_mdl.SetActive(flag);
		}
	}
	//	接続が切れたプレイヤーを消す
	public void SetudanEnd()
	{
		// Marked END and hidden like Event_EXIT, and also flagged as disconnected in m_setudan.
		m_setudan = true;
		m_exist = ACT_EXIST.END;
		SetPlayerDrawFlag(false);
	}
	//	フロアクリア時の初期化
	public void StageClearInit()
	{
		// Status changes, movement and charge are cleared and the motion forced to idle, so the
		// next floor starts from rest.
		StatusChangeAllClear();
		m_move_speed = Vector3.zero;
		m_charge_state = ACT_CHARGE_STATE.NONE;
		m_charge_pow = 0.0f;
		SetForceActMotionState(ACT_MOTION_PL_STATE.IDLE);
	}

	//--------------------------------------------------
	//	イベント
	public void Event_DAMAGE(ActEventBase ev_base, ActEvent_DAMAGE data)
	{
		ACT_DAMAGE_TYPE damage_type = data.damage_type;
		// force_zero drops the damage; otherwise hit points are lowered directly and clamped at 0,
		// with no flinch or fall motion started here.
		if (data.force_zero) {
			return;
		}
		m_hp -= data.damage;
		if (m_hp < 0) {
			m_hp = 0;
		}
	}
	//	The player gave up waiting to be revived: it is out of the run.
	public void Event_DEAD(ActEvent_DEAD data)
	{
		// Hit points go to zero and the slot is reported to ActMain.SetGameOver; the existence
		// flag is left as it is.
		m_hp = 0;
		m_move_speed = Vector3.zero;
		ActMain.SetGameOver(m_index);
	}
	public void Event_ALIVE(ActEvent_ALIVE data)
	{
		// Revive: existence back on, full hit points, the wait flag cleared so a later fall can
		// start a new revive wait, statuses cleared, shown again, and idle.
		m_exist = ACT_EXIST.ON;
		m_hp = m_param.hp;
		m_dead_wait = false;
		StatusChangeAllClear();
		SetPlayerDrawFlag(true);
		SetForceActMotionState(ACT_MOTION_PL_STATE.IDLE);
	}
	public void Event_EXIT()
	{
		// END makes IsCalc false, so the player stops being calculated, and it is hidden.
		m_exist = ACT_EXIST.END;
		SetPlayerDrawFlag(false);
	}
	public void Event_SKILL_CHANGE(ActEventBase ev_base, ActEvent_SKILL_CHANGE data)
	{
		m_skill_set_type = data.skill_set_type;
	}

	//--------------------------------------------------
	public void Release()
	{
		// Effects are ended before the base release, and the existence flag is set to NONE last.
		AllClearEffectPlayForce();
		ReleaseBase();
		m_exist = ACT_EXIST.NONE;
	}
}
