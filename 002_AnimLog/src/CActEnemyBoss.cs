/*
 * ExecAi on the host picks a target and steps through its AI's attack list; Exec then runs the
 * timers, movement, the model and the motion table. SetForceActMotionState is where every motion
 * starts, and it either launches the motion's flying shot through CActFlyManager or gives slot 0 a
 * new attack value, so the AI, the motion table and the fall all go through it. Damage of every
 * kind goes through ActDamageApply, and only the fall follows from it. For a raid,
 * RecalcRaidBossHP scales m_raid_hp_max and caps m_hp, and RaidLeave removes the boss without a
 * fall.
 */
using UnityEngine;

/// <summary>
/// A boss of the action game (m_index is its slot; m_job its ACT_ENB_JOB). Like a common enemy it
/// picks a player and goes for it, but its big attacks are started by all players together
/// (m_sync_attack_state), it is hit on its parts (ActEnemyBossData.hit), and a raid boss shares
/// its hit points among the players still connected. It makes the attacks of its AI in turn (an
/// attack of a motion with a flying attack is thrown, not struck) and does not flinch; at no hit
/// points it falls and is gone when that motion ends.
/// </summary>
public class CActEnemyBoss : CActCharaBase
{
	/// <summary>
	/// Everything about one hit on a boss from a flying shot.
	/// </summary>
	public struct DamageContext
	{
		/// <summary>
		/// The attacker's type and slot, passed to ActDamageApply as the owner of the hit.
		/// </summary>
		public	ACT_CHARA_TYPE		chara_type;
		public	int					ch_idx;
		public	int					at_id;
		public	int					hit_id;
		public	int					attack_uniq;
		public	float				rot_y;
		public	int					damage_parts;
		public	ACT_SKILL_WAKU		skill_waku;
		public	ACT_PL_SKILL		skill_id;
	}

	public	ACT_ENB_AI				m_ai_id				= ACT_ENB_AI.NONE;
	public	int						m_tgt_player_id		= -1;
	public	bool					isValidTarget		= true;
	/// <summary>
	/// m_att_ctrl.m_result_en counts the attacks made and picks the next entry of the AI's attack
	/// list.
	/// </summary>
	public	ActEnbAttackCtrl		m_att_ctrl			= new ActEnbAttackCtrl();
	public	ACT_SYNC_ATTACK_STATE	m_sync_attack_state	= ACT_SYNC_ATTACK_STATE.NONE;
	public	int[]					m_sync_attack_ok	= new int[ActDef.CLIENT_MAX];	// 同期攻撃の準備ができたプレイヤー
	public	bool					m_next_mtn_on		= false;
	public	float					m_think_atk1_timer	= 0.0f;
	public	int						m_wait_count		= 0;
	public	float					m_ykm				= 0.0f;		// 待ち時間
	/// <summary>
	/// Set to the full hit points in Init and only lowered afterward, by RecalcRaidBossHP.
	/// </summary>
	public	int						m_raid_hp_max		= 0;
	public	bool					m_raid_leave		= false;
	public	float					m_attack_wait		= 0.0f;		// seconds before it may attack again

	//--------------------------------------------------
	public CActEnemyBoss(ACT_ENB_AI ai_id, int idx)
	{
		m_ai_id = ai_id;
		m_ai = (int)ai_id;
		m_index = idx;
		m_chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
		ActAiEnbData ai_data = ActLoadData.GetActEnemyBossAiData(ai_id);
		// With no AI row the job is NONE; Init then keeps its defaults and ExecAi finds no boss
		// data and stands.
		m_job = (ai_data != null ? (int)ai_data.job_id : (int)ACT_ENB_JOB.NONE);
	}

	//--------------------------------------------------
	public void Load(ACT_MDL_ID mdl_id)
	{
		LoadBase(mdl_id);
	}

	//--------------------------------------------------
	public void Init(int idx, float x, float y, float z, float ang)
	{
		InitBase();
		// The slot given here replaces the one from the constructor.
		m_index = idx;
		m_exist = ACT_EXIST.ON;
		m_rot_y = ang;
		m_tgt_rot_y = ang;
		m_model.m_rot_y = ang;
		if (m_model.m_mdl != null) {
			m_model.m_mdl.transform.position = new Vector3(x, y, z);
			m_model.m_pos = m_model.m_mdl.transform.position;
		}
		m_hosei_pos = m_model.m_pos;
		m_tgt_pos = m_model.m_pos;
		ActEnemyBossData data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_job);
		if (data != null) {
			m_chara_scale = data.scale;
			m_speed = data.speed;
			m_attack_wait = data.attack_wait;
			if (data.param != null) {
				m_param = data.param;
			}
		}
		m_hp = m_param.hp;
		// The attack list starts again from its first entry.
		m_att_ctrl.m_result_en = 0;
		SetForceActMotionState(ACT_MOTION_ENB_STATE.IDLE);
		// Raid scaling starts from the full hit points just set.
		m_raid_hp_max = m_hp;
		m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;
		m_tgt_player_id = -1;
	}

	//--------------------------------------------------
	public override Vector3 GetNodePos(ACT_NODE node)
	{
		// Missing node transforms or an out-of-range node fall back to the model's position; the
		// rotation falls back to the yaw alone.
		if (m_model.m_node_trans == null || node < 0 || (int)node >= m_model.m_node_trans.Length) {
			return m_model.m_pos;
		}
		return m_model.m_node_trans[(int)node].position;
	}
	public override Quaternion GetNodeRotation(ACT_NODE node)
	{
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
	//	ダメージを受けるか（死亡中の無敵でない）
	public bool IsCalcDamageHit()
	{
		// Besides being alive, damage needs both the shared ActMain.m_boss_dead_muteki and its own
		// m_muteki_flag off.
		return IsCalc_live() && !ActMain.m_boss_dead_muteki && !m_muteki_flag;
	}

	//--------------------------------------------------
	//	このクライアントがホスト（いる中で一番若いプレイヤー）か
	public static bool IsHostClient()
	{
		// Slots are scanned from 0 and the first with a player that has not left is the host.
		// Example: slot 0 left, slot 1 present, m_self_id 1, so this client is host. With nobody
		// found it acts as host itself.
		for (int i = 0; i < ActDef.CLIENT_MAX; i++) {
			if (ActDef.act_load_param.player_flag[i] != 0 && !NetActMng.IsPlayerLeave(i)) {
				return i == ActDef.m_self_id;
			}
		}
		return true;
	}
	public bool IsExecuteClient()
	{
		return IsHostClient();
	}

	//--------------------------------------------------
	//	一番近い生きているプレイヤー（接断したプレイヤーは除く、いなければ-1）
	public static int GetNearestPlayer(Vector3 pos, CActPlayer[] players, int[] setudan_end)
	{
		int best = -1;
		float best_dist = float.MaxValue;
		// A null players array gives -1.
		for (int i = 0; players != null && i < players.Length; i++) {
			if (players[i] == null || !players[i].IsCalc_live()) {
				continue;
			}
			// A non-zero setudan_end entry skips that slot; slots past its end are not skipped.
			if (setudan_end != null && i < setudan_end.Length && setudan_end[i] != 0) {
				continue;
			}
			// Squared distances keep the same order as distances without a square root; on a tie
			// the lower slot stays, since only a strictly smaller value wins.
			float dist = (players[i].m_model.m_pos - pos).sqrMagnitude;
			if (dist < best_dist) {
				best_dist = dist;
				best = i;
			}
		}
		return best;
	}
	public int GetPlayerIndexBestTarget(CActPlayer[] players, int[] setudan_end)
	{
		return GetNearestPlayer(m_model.m_pos, players, setudan_end);
	}
	public void SetTargetPlayerID(int player_idx, bool force)
	{
		if (force || m_tgt_player_id < 0) {
			m_tgt_player_id = player_idx;
		}
	}

	//--------------------------------------------------
	public void ClearAiEx()
	{
		// Drops the pending motion flag set by Event_HANYOU.
		m_next_mtn_on = false;
	}
	//	Walks up to its target and, once in reach, makes its AI's next attack at its pace (only while
	//	standing or walking).
	public void ExecAi()
	{
		m_tgt_pos = m_model.m_pos;
		// The timer runs on every call, even when the AI does nothing, and is reset only when an
		// attack starts.
		m_think_atk1_timer += Time.deltaTime;
		// Attacking or falling is left to finish; the AI only acts from the idle or walking
		// motion.
		if (!IsCalc_live() || (m_motion_state != (int)ACT_MOTION_ENB_STATE.IDLE && m_motion_state != (int)ACT_MOTION_ENB_STATE.WALK)) {
			return;
		}
		if (!IsTargetLive()) {
			SetTargetPlayerID(GetPlayerIndexBestTarget(ActMain.m_player, ActMain.m_setudan_end), true);
		}
		ActEnemyBossData data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_job);
		ActAiEnbData ai_data = ActLoadData.GetActEnemyBossAiData(m_ai_id);
		// A missing target, boss data or AI row makes it stand.
		if (!IsTargetLive() || data == null || ai_data == null) {
			SetWalk(false);
			return;
		}
		Vector3 dist = ActMain.m_player[m_tgt_player_id].m_model.m_pos - m_model.m_pos;
		dist.y = 0.0f;
		// Same flat yaw as a common enemy: Atan2(x, z) in degrees, height ignored.
		m_tgt_rot_y = Mathf.Atan2(dist.x, dist.z) * Mathf.Rad2Deg;
		if (dist.magnitude > data.attack_range) {
			m_tgt_pos = ActMain.m_player[m_tgt_player_id].m_model.m_pos;
			SetWalk(true);
		} else if (m_attack_wait <= 0.0f && ai_data.attack.Length > 0) {
			// The AI's attacks are used in turn. Example: with three attacks the counter 0, 1, 2,
			// 3 picks entries 0, 1, 2, 0; an empty list never attacks, so it stands in reach.
			SetForceActMotionState(ai_data.attack[m_att_ctrl.m_result_en % ai_data.attack.Length]);
			m_att_ctrl.m_result_en++;
			m_think_atk1_timer = 0.0f;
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
		ACT_MOTION_ENB_STATE state = (walk ? ACT_MOTION_ENB_STATE.WALK : ACT_MOTION_ENB_STATE.IDLE);
		if (m_motion_state != (int)state) {
			SetForceActMotionState(state);
		}
	}
	public void ExecAiForceIdle()
	{
		m_tgt_pos = m_model.m_pos;
		// Counts the calls that held it idle.
		m_wait_count++;
		if (m_motion_state == (int)ACT_MOTION_ENB_STATE.WALK) {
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
		if (m_attack_wait > 0.0f) {
			m_attack_wait -= Time.deltaTime;
		}
		// Walks only in the walking motion; the host's AI has set where to.
		bool walk = (m_hp > 0 && m_motion_state == (int)ACT_MOTION_ENB_STATE.WALK);
		m_hosei_pos = m_model.m_mdl.transform.position;
		Move(m_hp > 0 ? 0 : 1, walk ? 0 : 1, 0, MANI_MOVE_TYPE.STOP);
		m_model.m_rot_y = m_rot_y;
		m_model.Exec(m_move_speed);
		m_hit_coli_pos = m_model.m_kosi_pos;
		if (m_mot_stop_time > 0.0f) {
			m_mot_stop_time -= Time.deltaTime;
		}
		if (m_ykm > 0.0f) {
			m_ykm -= Time.deltaTime;
		}
		// Motion ends are checked last, after the model has run for this frame.
		ExeMotionState();
	}
	//	A motion with a length goes on to its next state when it ends; the fall ends the boss.
	private void ExeMotionState()
	{
		ActMotionEnemyBossData data = ActLoadData.GetActMotionEnemyBossData((ACT_MOTION_ENB_STATE)m_motion_state);
		// Motions with no row or a length of 0 or less never end by themselves.
		if (data == null || data.frame <= 0 || !m_model.IsMotionEnd()) {
			return;
		}
		// Only DEAD ends the boss; its model is hidden and IsCalc is false from then on.
		if (m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD) {
			m_exist = ACT_EXIST.END;
			m_model.m_mdl.SetActive(false);
		} else {
			SetForceActMotionState(data.next_state);
		}
	}

	//--------------------------------------------------
	//	The motion from its start, with its length from the motion table; a motion with a flying
	//	attack throws it a little ahead, as its attack.
	public void SetForceActMotionState(ACT_MOTION_ENB_STATE state)
	{
		m_motion_state = (int)state;
		m_next_motion_state = (int)state;
		ActMotionEnemyBossData data = ActLoadData.GetActMotionEnemyBossData(state);
		m_model.SetMotion(data != null ? data.frame : 0);
		if (data != null && data.fly_id >= 0) {
			// Example: facing 90 with scale 2, the shot starts 2 units along +x from the boss.
			Vector3 pos = m_model.m_pos + Quaternion.Euler(0.0f, m_rot_y, 0.0f) * Vector3.forward * m_chara_scale;
			// A thrown attack gets its own value from SetAttackUniqInc; slot 0 is left as it was.
			CActFlyManager.SetFlyData(ACT_CHARA_TYPE.ENEMY_BOSS, m_index, ACT_CHARA_TYPE.ENEMY_BOSS, -1, data.fly_id, pos, m_rot_y,
				data.hit_type, SetAttackUniqInc(), CActFlyManager.ACT_FLY_MOT_ALL_OK, 0, ACT_PL_SKILL.NONE);
		} else {
			// Every motion without a shot, idle and walk included, takes a new value in slot 0.
			m_attack_uniq_set[0] = SetAttackUniqInc();
		}
	}

	//--------------------------------------------------
	//	攻撃スロットの攻撃（今のモーションの攻撃、投げる攻撃は除く）
	public ACT_ATTACK_ENB GetEnemyBossActAttackEnemyBossId(int slot)
	{
		ActMotionEnemyBossData data = ActLoadData.GetActMotionEnemyBossData((ACT_MOTION_ENB_STATE)m_motion_state);
		// A motion that throws has no body attack, so only the shot can hit.
		if (data == null || slot != 0 || data.fly_id >= 0) {
			return ACT_ATTACK_ENB.NONE;
		}
		return (ACT_ATTACK_ENB)data.hit_type;
	}
	public bool GetEnemyBossActAttackEnemyBossData(ref ActAttackData data, int slot)
	{
		data = ActLoadData.GetActAttackEnemyBossData(GetEnemyBossActAttackEnemyBossId(slot));
		return data != null;
	}

	//--------------------------------------------------
	public void Event_IKARI(ActEvent_IKARI data)
	{
		if (data.ikari_tgt == ACT_IKARI_TGT.TEKI || data.ikari_tgt == ACT_IKARI_TGT.TEKI_ALL) {
			SetTargetPlayerID(data.player_idx, true);
		}
	}
	//	汎用イベント（typeは次に出すモーション）
	public void Event_HANYOU(ActEventBase ev_base, ActEvent_HANYOU data)
	{
		// The motion is only recorded with m_next_mtn_on; the next SetForceActMotionState
		// overwrites it.
		m_next_motion_state = data.type;
		m_next_mtn_on = true;
	}

	//--------------------------------------------------
	//	レイドボスの撤退
	public void RaidLeave()
	{
		// Leaves without the fall: no motion, just END and a hidden model if there is one.
		m_raid_leave = true;
		m_exist = ACT_EXIST.END;
		if (m_model.m_mdl != null) {
			m_model.m_mdl.SetActive(false);
		}
	}
	//	接続しているプレイヤーの数で体力を割り直す
	public void RecalcRaidBossHP(bool[] dc_list)
	{
		int count = 0;
		int all = 0;
		for (int i = 0; i < ActDef.CLIENT_MAX; i++) {
			// Only slots with a player count; a null dc_list counts them all as connected.
			if (ActDef.act_load_param.player_flag[i] == 0) {
				continue;
			}
			all++;
			if (dc_list == null || !dc_list[i]) {
				count++;
			}
		}
		// Nothing changes with no players or when all are connected.
		if (all == 0 || count == all) {
			return;
		}
		// Multiplied before dividing, in integers. Example: max 9000 with 2 of 3 connected gives
		// 6000; hit points of 7000 drop to 6000, while 5000 stay. A later call scales the new max
		// again.
		int hp_max = m_raid_hp_max * count / all;
		if (m_hp > hp_max) {
			m_hp = hp_max;
		}
		m_raid_hp_max = hp_max;
	}

	//--------------------------------------------------
	//	ダメージ（部位つき）
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int pl_idx, ACT_ATTACK_PL at_id, ACT_ATTACK_PL_HIT hit_id,
						int attack_uniq, float rot_y, int part, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id)
	{
		// Every overload applies damage through ActDamageApply with the attacker's type and then
		// checks only for the fall; a boss does not flinch.
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.PLAYER, pl_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, skill_waku, skill_id);
		SetDamageMotion(hp_before);
	}
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, int enb_idx, ACT_ATTACK_ENB at_id, ACT_ATTACK_ENB_HIT hit_id,
						int attack_uniq, float rot_y, int part)
	{
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, ACT_CHARA_TYPE.ENEMY_BOSS, enb_idx, (int)at_id, (int)hit_id, attack_uniq, rot_y, false, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
		SetDamageMotion(hp_before);
	}
	public void SetDamage(ref ACT_DAMAGE_TYPE damage_type, ref DamageContext context)
	{
		int hp_before = m_hp;
		ActDamageApply.Apply(this, ref damage_type, context.chara_type, context.ch_idx, context.at_id, context.hit_id,
							context.attack_uniq, context.rot_y, false, context.skill_waku, context.skill_id);
		SetDamageMotion(hp_before);
	}

	//	The last hit fells it.
	private void SetDamageMotion(int hp_before)
	{
		// DEAD only on the hit that crosses to 0 or below, so hits during the fall do not restart
		// it.
		if (m_hp <= 0 && hp_before > 0) {
			StatusChangeAllClear();
			SetForceActMotionState(ACT_MOTION_ENB_STATE.DEAD);
		}
	}

	//--------------------------------------------------
	public void SetHit(ref ActAttackData at_data, ActAttackHitData hit_data, ACT_GUARD_FLAG guard_flag)
	{
		if (guard_flag != ACT_GUARD_FLAG.OFF) {
			// A guarded hit stops its motion for 0.2 seconds, counted down in Exec.
			m_mot_stop_time = 0.2f;
		}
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
