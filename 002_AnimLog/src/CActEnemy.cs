/*
 * ExecAi picks a target, a facing and a motion, and Exec then runs the timers, movement, the model
 * and the motion table each frame. Both share m_motion_state, which also decides the attack the
 * enemy carries, since GetEnemyActAttackEnemyId reads it from the current motion's row. Every
 * SetDamage overload passes the hit to ActDamageApply with the attacker's type, then compares hit
 * points before and after to choose a flinch or going down. Load comes before Init, which reads
 * the model and job that Load set up.
 */
using UnityEngine;

/// <summary>
/// A common enemy of the action game (m_index is its slot). It is placed by a floor's enemy
/// placement, picks the best player to go for, walks up to it and attacks (from its kind's range,
/// at its kind's pace); the client that runs its AI (the host, the lowest player slot in the run)
/// sends what it does to the others. A hit makes it flinch; at no hit points it goes down and is
/// gone when that motion ends.
/// </summary>
public class CActEnemy : CActCharaBase
{
	/// <summary>
	/// -1 means no target; ExecAi picks one when it is unset or that player no longer lives.
	/// </summary>
	public	int					m_tgt_player_id		= -1;		// 狙っているプレイヤー
	public	bool				isValidTarget		= true;		// ターゲットにできる
	public	float				numPushRadius		= 0.5f;		// 押し合いの半径
	/// <summary>
	/// Flat offset to the target with y zeroed, written by each ExecAi that gets past its checks.
	/// </summary>
	public	Vector3				m_dist				= Vector3.zero;	// ターゲットまでの距離
	public	Vector3				m_jump_pos			= Vector3.zero;
	public	float				m_jump_target_rot_y	= 0.0f;
	public	int					m_stan				= 0;
	public	ACT_ENEMY_STATE		m_state				= ACT_ENEMY_STATE.NONE;
	public	float				m_timer				= 0.0f;
	public	ACT_EN_AI			m_ai_id				= ACT_EN_AI.NONE;
	public	int					m_ai_ex				= 0;		// AIの特殊事情
	public	int					m_pack				= 0;		// 配置枠
	public	bool				m_force_idle		= false;
	/// <summary>
	/// Init starts it at the kind's full wait, so a freshly placed enemy cannot attack at once.
	/// </summary>
	public	float				m_attack_wait		= 0.0f;		// seconds before it may attack again

	//--------------------------------------------------
	public CActEnemy(int idx)
	{
		m_index = idx;
		m_chara_type = ACT_CHARA_TYPE.ENEMY;
	}

	//--------------------------------------------------
	public void Load(ACT_EN_AI ai_id)
	{
		// 雑魚敵のAIは敵の種類ごとにあるので、AIの番号がそのまま種類
		m_ai_id = ai_id;
		m_ai = (int)ai_id;
		m_job = (int)ai_id;
		ActEnemyData data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
		// A kind missing from the enemy table still gets a model, the debug sphere.
		LoadBase(data != null ? data.model_id : ACT_MDL_ID.DEBUGSPHERE);
	}

	//--------------------------------------------------
	public void Init(ActPlaceStageData place_stage, int pack, int no, ActPlaceEnemy place)
	{
		InitBase();
		m_pack = pack;
		m_exist = ACT_EXIST.ON;
		m_state = ACT_ENEMY_STATE.NOW;
		// With no placement, position and angle stay as InitBase and the loaded model left them.
		if (place != null) {
			m_rot_y = place.ang;
			m_tgt_rot_y = place.ang;
			if (m_model.m_mdl != null) {
				m_model.m_mdl.transform.position = new Vector3(place.x, place.y, place.z);
				m_model.m_pos = m_model.m_mdl.transform.position;
			}
		}
		m_model.m_rot_y = m_rot_y;
		m_hosei_pos = m_model.m_pos;
		m_tgt_pos = m_model.m_pos;
		ActEnemyData data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
		if (data != null) {
			m_hit_radius = data.hit_r;
			m_chara_scale = data.scale;
			m_speed = data.speed;
			m_attack_wait = data.attack_wait;
			if (data.param != null) {
				m_param = data.param;
			}
		}
		// Hit points come from m_param after the kind's table may have replaced it; a kind without
		// param keeps the m_param it had.
		m_hp = m_param.hp;
		// No target yet; the first ExecAi on the host chooses the nearest one.
		m_tgt_player_id = -1;
		SetForceActMotionState(ACT_MOTION_EN_STATE.IDLE);
	}

	//--------------------------------------------------
	public override Vector3 GetNodePos(ACT_NODE node)
	{
		// Missing node transforms or an out-of-range node fall back to the model's position, so
		// callers always get a point.
		if (m_model.m_node_trans == null || node < 0 || (int)node >= m_model.m_node_trans.Length) {
			return m_model.m_pos;
		}
		return m_model.m_node_trans[(int)node].position;
	}
	public override Quaternion GetNodeRotation(ACT_NODE node)
	{
		// The fallback rotation is the yaw alone.
		if (m_model.m_node_trans == null || node < 0 || (int)node >= m_model.m_node_trans.Length) {
			return Quaternion.Euler(0.0f, m_rot_y, 0.0f);
		}
		return m_model.m_node_trans[(int)node].rotation;
	}

	//--------------------------------------------------
	public override bool IsCalc()
	{
		return m_exist == ACT_EXIST.ON && m_model.IsLoadFinish();
	}
	public override bool IsCalc_live()
	{
		return IsCalc() && m_hp > 0;
	}

	//--------------------------------------------------
	//	AIを動かすのはホスト（いる中で一番若いプレイヤー）
	public bool IsExecuteClient()
	{
		// Enemies and bosses share this one host test, so the same client runs all their AI.
		return CActEnemyBoss.IsHostClient();
	}

	//--------------------------------------------------
	//	一番近い生きているプレイヤー（接断したプレイヤーは除く）
	public int GetPlayerIndexBestTarget(CActPlayer[] players, int[] setudan_end)
	{
		return CActEnemyBoss.GetNearestPlayer(m_model.m_pos, players, setudan_end);
	}
	public void SetTargetPlayerID(int player_idx, bool force)
	{
		// Without force an existing target is kept; force replaces it, even with -1 from a search
		// that found nobody.
		if (force || m_tgt_player_id < 0) {
			m_tgt_player_id = player_idx;
		}
	}

	//--------------------------------------------------
	public void ClearAiEx()
	{
		m_ai_ex = 0;
	}
	//	Walks up to its target and, once in reach, attacks at its pace (only while standing or walking).
	public void ExecAi()
	{
		m_force_idle = false;
		// The walk goal is reset to its own spot first, so an early return leaves it standing
		// rather than chasing an old goal.
		m_tgt_pos = m_model.m_pos;
		// Attacking, flinching or going down is left to finish; the AI only acts from the idle or
		// walking motion.
		if (!IsCalc_live() || (m_motion_state != (int)ACT_MOTION_EN_STATE.IDLE && m_motion_state != (int)ACT_MOTION_EN_STATE.WALK)) {
			return;
		}
		if (!IsTargetLive()) {
			// A dead or missing target is swapped for the nearest living one; if there is none the
			// id becomes -1 and the check below makes it stand.
			SetTargetPlayerID(GetPlayerIndexBestTarget(ActMain.m_player, ActMain.m_setudan_end), true);
		}
		ActEnemyData data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
		if (!IsTargetLive() || data == null) {
			SetWalk(false);
			return;
		}
		m_dist = ActMain.m_player[m_tgt_player_id].m_model.m_pos - m_model.m_pos;
		// Height is ignored, so a target above or below is measured and faced on the ground plane.
		m_dist.y = 0.0f;
		// Atan2(x, z) gives the yaw from +z toward +x in degrees: an offset of (1, 0, 1) gives 45,
		// (-1, 0, 0) gives -90.
		m_tgt_rot_y = Mathf.Atan2(m_dist.x, m_dist.z) * Mathf.Rad2Deg;
		if (m_dist.magnitude > data.attack_range) {
			m_tgt_pos = ActMain.m_player[m_tgt_player_id].m_model.m_pos;
			SetWalk(true);
		} else if (m_attack_wait <= 0.0f) {
			SetForceActMotionState(ACT_MOTION_EN_STATE.ATTACK01);
			// Each attack takes a new value from SetAttackUniqInc in slot 0, the only slot that
			// carries an attack.
			m_attack_uniq_set[0] = SetAttackUniqInc();
			// Example: with attack_wait 1.5, the next attack comes no sooner than the frame where
			// Exec has taken 1.5 seconds off it.
			m_attack_wait = data.attack_wait;
		} else {
			SetWalk(false);
		}
	}
	private bool IsTargetLive()
	{
		return m_tgt_player_id >= 0 && m_tgt_player_id < ActDef.CLIENT_MAX && ActMain.m_player[m_tgt_player_id] != null
			&& ActMain.m_player[m_tgt_player_id].IsCalc_live();
	}
	private void SetWalk(bool walk)
	{
		ACT_MOTION_EN_STATE state = (walk ? ACT_MOTION_EN_STATE.WALK : ACT_MOTION_EN_STATE.IDLE);
		// The motion is set only on a change, so idle or walking is not started over every frame.
		if (m_motion_state != (int)state) {
			SetForceActMotionState(state);
		}
	}
	public void ExecAiForceIdle()
	{
		m_force_idle = true;
		m_tgt_pos = m_model.m_pos;
		// Only walking is stopped; an attack or flinch under way goes on.
		if (m_motion_state == (int)ACT_MOTION_EN_STATE.WALK) {
			SetWalk(false);
		}
	}
	public void ExecAiNone()
	{
		m_tgt_pos = m_model.m_pos;
	}

	//--------------------------------------------------
	public void Exec(int self_id)
	{
		ExecStatus();
		ExecStParam();
		ExecTimer();
		// The wait counts down only while positive and may end a little below 0, which ExecAi
		// treats as ready.
		if (m_attack_wait > 0.0f) {
			m_attack_wait -= Time.deltaTime;
		}
		// Walks only in the walking motion; the host's AI has set where to.
		bool walk = (m_hp > 0 && m_motion_state == (int)ACT_MOTION_EN_STATE.WALK);
		m_hosei_pos = m_model.m_mdl.transform.position;
		Move(m_hp > 0 ? 0 : 1, walk ? 0 : 1, 0, MANI_MOVE_TYPE.STOP);
		m_model.m_rot_y = m_rot_y;
		m_model.Exec(m_move_speed);
		m_hit_coli_pos = m_model.m_kosi_pos;
		m_timer += Time.deltaTime;
		if (m_mot_stop_time > 0.0f) {
			m_mot_stop_time -= Time.deltaTime;
		}
		// Motion ends are checked last, after the model has run for this frame.
		ExeMotionState();
	}
	//	A motion with a length goes on to its next state when it ends; going down ends the enemy.
	private void ExeMotionState()
	{
		ActMotionEnemyData data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);
		// Motions with no row or a length of 0 or less never end by themselves; others wait for
		// the model to report the end.
		if (data == null || data.frame <= 0 || !m_model.IsMotionEnd()) {
			return;
		}
		// DOWN and SMN_END end the enemy and hide its model instead of moving on; IsCalc is false
		// from then on.
		if (m_motion_state == (int)ACT_MOTION_EN_STATE.DOWN || m_motion_state == (int)ACT_MOTION_EN_STATE.SMN_END) {
			m_exist = ACT_EXIST.END;
			m_model.m_mdl.SetActive(false);
		} else {
			SetForceActMotionState(data.next_state);
		}
	}

	//--------------------------------------------------
	public void SetForceActMotionState(ACT_MOTION_EN_STATE state)
	{
		m_motion_state = (int)state;
		// Any different next state set earlier is overwritten.
		m_next_motion_state = (int)state;
		ActMotionEnemyData data = ActLoadData.GetActMotionEnemyData(state);
		m_model.SetMotion(data != null ? data.frame : 0);
	}

	//--------------------------------------------------
	//	攻撃スロットの攻撃（今のモーションの攻撃）
	public ACT_ATTACK_EN GetEnemyActAttackEnemyId(int slot)
	{
		ActMotionEnemyData data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);
		// Only slot 0 has an attack, and it is whatever hit type the current motion's row holds.
		if (data == null || slot != 0) {
			return ACT_ATTACK_EN.NONE;
		}
		return (ACT_ATTACK_EN)data.hit_type;
	}
	public bool GetEnemyActAttackEnemyData(ref ActAttackData data, int slot)
	{
		data = ActLoadData.GetActAttackEnemyData(GetEnemyActAttackEnemyId(slot));
		return data != null;
	}

	//--------------------------------------------------
	//	怒り：狙う相手を変える
	public void Event_IKARI(ActEvent_IKARI data)
	{
		// Only TEKI and TEKI_ALL retarget it, forcing the target to the angering player.
		if (data.ikari_tgt == ACT_IKARI_TGT.TEKI || data.ikari_tgt == ACT_IKARI_TGT.TEKI_ALL) {
			SetTargetPlayerID(data.player_idx, true);
		}
	}

	//--------------------------------------------------
	//	ダメージ
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int pl_idx, ACT_ATTACK_PL at_id, ACT_ATTACK_PL_HIT hit_id,
						int attack_uniq, float rot_y, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id)
	{
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.PLAYER, pl_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, skill_waku, skill_id);
		SetDamageMotion(hp_before);
	}
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int en_idx, ACT_ATTACK_EN at_id, ACT_ATTACK_EN_HIT hit_id,
						int attack_uniq, float rot_y)
	{
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.ENEMY, en_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
		SetDamageMotion(hp_before);
	}
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int enb_idx, ACT_ATTACK_ENB at_id, ACT_ATTACK_ENB_HIT hit_id,
						int attack_uniq, float rot_y)
	{
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.ENEMY_BOSS, enb_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
		SetDamageMotion(hp_before);
	}
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, ACT_CHARA_TYPE owner_type, int owner_idx, int at_id, int hit_id,
						int attack_uniq, float rot_y, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id)
	{
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, owner_type, owner_idx, at_id, hit_id, attack_uniq, rot_y, false, skill_waku, skill_id);
		SetDamageMotion(hp_before);
	}

	//	A hit that takes hit points makes it flinch; the last one takes it down.
	private void SetDamageMotion(int hp_before)
	{
		// Down only on the hit that crosses from above 0 to 0 or less, so hits on a downed enemy
		// do not restart DOWN.
		if (m_hp <= 0 && hp_before > 0) {
			StatusChangeAllClear();
			m_stan = 0;
			SetForceActMotionState(ACT_MOTION_EN_STATE.DOWN);
		} else if (m_hp > 0 && m_hp < hp_before) {
			SetForceActMotionState(ACT_MOTION_EN_STATE.DAMAGE);
		}
	}

	//--------------------------------------------------
	//	自分の攻撃が当たった（ガードされたらひるむ）
	public void SetHit(ref ActAttackData at_data, ActAttackHitData hit_data, ACT_GUARD_FLAG guard_flag)
	{
		// Only a guarded hit stops its motion, for the 0.2 seconds that Exec counts down.
		if (guard_flag != ACT_GUARD_FLAG.OFF) {
			SetHitStopGuard();
		}
	}
	private void SetHitStopGuard()
	{
		m_mot_stop_time = 0.2f;
	}

	//--------------------------------------------------
	public void Release()
	{
		// Effects are cleared before the base release, and m_exist NONE keeps IsCalc false
		// afterward.
		AllClearEffectPlayForce();
		ReleaseBase();
		m_exist = ACT_EXIST.NONE;
	}
}
