/*
 * Holds the state and logic shared by every action character: motion and movement, hit
 * bookkeeping, status changes, damage math and effect playback, plus static helpers for angles,
 * collision and attack tables. Status changes sit in the fixed slots of m_status_change. Each
 * frame ExecStatus folds them into m_st_change_time and m_st_change_rate, which SetBuff copies
 * into m_buff and which IsDamage, Move and ExecuteEffectPlay read. Repeated hits are tracked per
 * attacker in ActDamageData records: SetDamageUniq writes one after a hit, ExecTimer counts its
 * wait down, and IsDamage reads it to decide whether the next hit counts. SetEffectPlay puts
 * effect requests into the fixed m_effect_stock pool, and ExecuteEffectPlay, called at the end of
 * LateExec, spawns, moves, times and ends them.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CActCharaBase
{
	/// <summary>
	/// Size of m_debug_sphere. The array exists only when ActMain.DBGPRM.DEBUG_SPHERE is set, and
	/// LoadBase and ReleaseBase check the same flag before they touch it.
	/// </summary>
	public static int DEBUG_SPHERE_MAX = 5;				
	/// <summary>
	/// Number of effect slots in m_effect_stock. This caps how many effects one character can have
	/// queued or playing at once; SetEffectPlay returns -1 when every slot is in use.
	/// </summary>
	public static int	ACT_EFF_PLAY_CHARA_MAX		= 32;

	public static int	DAMAGE_YUKA_TIME			= 60;

	public static int	ACT_MOT_EFF_PLAY_ALL_OK		= -1;

	public static int	ACT_BOSS_BUKI_MAX			= 4;
	
	public static int	ACT_ENB_THINK_ATK_PAC_MAX	= 18;
	
	public static int	ACT_ENB_THINK_ATK_COUNT_MAX	= 10;

	public static int	ACT_NO_EVENT_TIME			= 300;			// 5sec

	public static int	ACT_ATTACK_BOSS_CHECK_TIME	= 60;
	
	public static int	ACT_EFFECT_PLAY_PL_COUNT_MAX  = 10;
	public static int	ACT_EFFECT_PLAY_EN_COUNT_MAX  = 8;
	public static int	ACT_EFFECT_PLAY_ENB_COUNT_MAX = 12;

	public static int	ACT_CHARA_FLY_COUNT_MAX = 5;						// キャラが突き上げられる最大数
	
	/// <summary>
	/// Number of status change slots in m_status_change. ExecStatus, IsStParam, SetStatusChange,
	/// ExecTimer and the clear methods all loop over exactly this many entries.
	/// </summary>
	public static int	ACT_STATUS_COUNT_MAX = 30;
	
	public static int	ACT_AI_EX_COUNT_MAX = 3;							// AIに付加する、特殊事情の最大数
	
	public static int	ACT_AI_ACT_COUNT_MAX = 5;							// AIに登録できる行動の最大数（成功率付）

	public static int	ACT_AI_ACT_EX_COUNT_MAX = 5;						// AIモーション条件判定の最大数

	public static int	ACT_AI_ACT_EX_BOSS_COUNT_MAX = 10;					// AIボスモーション条件判定の最大数

	public static int	ACT_FLY_CNT_PL_EN_MAX = 10;							// キャラ同時打ち上げ最大数：PL・雑魚

	public static int	ACT_FLY_CNT_ENB_MAX = 100;							// キャラ同時打ち上げ最大数：ボス


	public static int	ACT_ENB_PARTS_MAX = 4;									// ボスの表示個別パーツ最大数

	public static int	ACT_ATTACK_JOB_SET_COUNT_MAX = 5;						// コンボ用のJOBチェンジ可能な最大数
	
	public static int	ACT_PASSIVE_COUNT_MAX = 2;								// 装着可能な連鎖スキル数（初期値２から増減するかもしれない）
	
	public static int	ACT_SKILL_ATTACK_MAX = 10;								// スキルで放つ可能性のある、攻撃の最大数
	
	public static int	ACT_SKILL_NEXT_ATTACK_MAX = 2;							// 連鎖攻撃とか最大数とか
	
	public static int	ACT_PL_AT_LV_COUNT_MAX = 2;								// 攻撃レベルで受け取るスキルレベル要素最大数
	
	public static int	ACT_AI_YARARE_ATK_MAX = 2;								// ゴーレムやられ時攻撃最大数
	
	public static int	ACT_AI_YARARE_MOT_MAX = 2;								// ゴーレムやられ時モーション指定の最大数

	public static int	ACT_CHANCE_BOSS_COUNT = 3;								// 状態異常のタイミングの最大数

	public static int	ACT_TARGET_NODE_MAX = 3;								// ターゲットにあるノードの数

	/// <summary>
	/// Move subtracts GRAVITY times Time.deltaTime from m_speedv.y on every call, whether the
	/// character is in the air or on the ground.
	/// </summary>
	public static float GRAVITY = 0.5f;
	/// <summary>
	/// Move multiplies the horizontal part of m_speedv by this factor on every call, not scaled by
	/// time. For example, a speed of 10 drops to 9, then to 8.1, and so on, so the slowdown per
	/// second depends on how often Move runs.
	/// </summary>
	public static float SPEED_BRAKE = 0.9f;
	/// <summary>
	/// Same braking as SPEED_BRAKE, used instead while m_air is 1. Being closer to 1, it lets
	/// horizontal momentum last longer in the air.
	/// </summary>
	public static float AIR_SPEED_BRAKE = 0.98f;
	public static float HANEKAERI_BRAKE = 0.6f;			// 跳ね返ったときのブレーキ
	
	/// <summary>
	/// Pool of effect slots, filled by SetEffectPlay and driven each frame by ExecuteEffectPlay.
	/// SetStatusChange and EndStatusChange refer to a slot by its index in this array.
	/// </summary>
	public ActEffectPlayStock[]	m_effect_stock		= null;

	public GameObject[]			m_debug_sphere		= null;
	public static bool			m_load_exit_flag	= false;

	public CModelMotion			m_model				= null;
	public CModel				m_model_shadow		= null;
	public ActManipulateMove    m_mani_move			= null;
	public ActManipulateAttack	m_mani_attack		= null;
	public ACT_EXIST 			m_exist				= ACT_EXIST.NONE;
	public ACT_CHARA_TYPE 		m_chara_type		= ACT_CHARA_TYPE.PLAYER;
	public int					m_index				= 0;
	public int					m_ai				= 0;
	public int					m_job				= 0;
	/// <summary>
	/// Position that Move pulls the model toward by 5% of the gap on each call. Code that places
	/// the model directly, such as ExecBaseAfter's floor clamp and Event_SET_POS, also writes this
	/// field so the pull does not drag the model back.
	/// </summary>
	public Vector3				m_hosei_pos			= Vector3.zero;
	public float				m_speed				= 0.0f;
	public Vector3				m_speedv			= Vector3.zero;
	/// <summary>
	/// Move treats 1 as airborne, which selects the air brake and the landing checks. Landing sets
	/// it back to 0.
	/// </summary>
	public int					m_air				= 0;
	/// <summary>
	/// Yaw in degrees. ExecBaseBefore copies it from the model, and Move then eases it toward
	/// m_tgt_rot_y.
	/// </summary>
	public float				m_rot_y				= 0.0f;

	public int					m_mot_id			= 0;
	public Vector3				m_tgt_pos			= Vector3.zero;
	public float				m_tgt_rot_y			= 0.0f;
	
	public int					m_motion_state				= 0;
	public int					m_next_motion_state			= 0;
	public int					m_attack_motion_state		= 0;
	public int					m_attack_combo1_motion_state= 0;
	public int					m_warikomi_motion_state		= 0;

	public float				m_hit_radius		= 0.0f;
	public Vector3				m_hit_coli_pos		= Vector3.zero;
	/// <summary>
	/// Counter that SetAttackUniqInc raises to give each new attack its own id. IsDamage and
	/// SetDamageUniq compare these ids to tell a new attack from further hits of the same one.
	/// </summary>
	public int					m_attack_uniq		= 0;
	public int[]				m_attack_uniq_set	= null;
	public int					m_se_end_frame		= -1;
	public float				m_charge_pow		= 0.0f;
	public ACT_CHARGE_STATE		m_charge_state		= ACT_CHARGE_STATE.NONE;
	/// <summary>
	/// Indexed by ACT_ST_SPECIAL. ExecStatus rebuilds it every frame: an entry is true while some
	/// active status change has that special.
	/// </summary>
	public bool[]				m_st_change_time	= null;
	/// <summary>
	/// Indexed by ACT_ST_SPECIAL and rebuilt by ExecStatus. Most entries are multipliers starting
	/// at 1, while the ENC_ entries are additive rates starting at 0, and the ARMOR_CHANGE entry
	/// adds onto its starting value of 1.
	/// </summary>
	public float[]				m_st_change_rate	= null;
	public int					m_hp				= 0;
	public int					m_no_event_timer	= 0;
	public int					m_no_event_atk_timer= 0;
	/// <summary>
	/// ExecBaseBefore counts this down by one per call until it reaches 0. InitBase resets it to 0.
	/// </summary>
	public int					m_draw_wait			= 0;
	public Vector3				m_move_speed		= Vector3.zero;
	/// <summary>
	/// Root motion for one frame, measured in LateExec from the change in the root bone's local
	/// position. Move adds it to m_move_speed.
	/// </summary>
	public Vector3				m_mot_speed			= Vector3.zero;
	public float[]				m_damage_yuka_time	= null;
	public float				m_mot_stop_time		= 0.0f;
	public float				m_angle_hosei_rate	= 0.6f;	// 角度の補正レート（値が大きすぎると加速する）
	public bool					m_no_gravity		= false;
	public float				m_chara_scale		= 1.0f;
	/// <summary>
	/// When set, LateExec neither scales the root motion by m_chara_scale nor leaves the root
	/// height as it is; it moves the difference onto the HOSEI node.
	/// </summary>
	public bool					m_no_chara_scale_trans = false;
	public bool					m_shadow_off		= false;
	public bool					m_no_target_flag	= false;
	public int					m_no_coli			= 0;
	public bool					m_muteki_flag		= false;

	/// <summary>
	/// Floor height. ExecBaseAfter snaps the model up to this y when it sinks more than 0.1 below
	/// it.
	/// </summary>
	public float				m_jimen_y			= 0.0f;
	
	public int[]				m_fly_idx			= null;
	public ActStatusPlayData[]	m_status_change		= null;
	/// <summary>
	/// One hit record per attacker index, one array per attacker type. IsDamage and SetDamageUniq
	/// index these directly by attacker index, so an index must stay below the sizes the
	/// constructor gives: 4 for players, 30 for enemies, 5 for bosses and 2 for stage attackers.
	/// </summary>
	public ActDamageData[]		m_damage_pl			= null;
	public ActDamageData[]		m_damage_en			= null;
	public ActDamageData[]		m_damage_enb		= null;
	public ActDamageData[]		m_damage_stg		= null;
	/// <summary>
	/// Single hit record shared by the MY_PLAYER, MY_ENEMY and MY_ENEMY_BOSS attacker types,
	/// whatever attacker index is passed.
	/// </summary>
	public ActDamageData		m_damage_my			= null;
	public ActParamData			m_param				= null;
	public ActParamBuffData		m_buff				= null;
	public ActParamSlotData		m_slot_data			= null;
	/// <summary>
	/// Status gauge per ACT_ST_PARAM. SetStParam adds to it, ExecStParam decays it over time, and
	/// it resets to 0 once it reaches the trigger threshold.
	/// </summary>
	public float[]				m_st_param_damage	= null;

	/// <summary>
	/// Allocates every array and work object once, so the other methods can index them without null
	/// checks. InitBase resets their contents for each new use of the character.
	/// </summary>
	public CActCharaBase()
	{
		m_model = new CModelMotion();
		m_model_shadow = new CModel();
		// The debug spheres are allocated only under this debug flag. LoadBase and ReleaseBase
		// test the same flag before they touch the array.
		if (ActMain.DBGPRM.DEBUG_SPHERE) {
			m_debug_sphere = new GameObject[DEBUG_SPHERE_MAX];
		}
		
		m_effect_stock = ActEffectPlayStock.CreateWork(
						ACT_EFF_PLAY_CHARA_MAX);
		
		m_fly_idx = new int[ACT_CHARA_FLY_COUNT_MAX];
		
		m_status_change = new ActStatusPlayData[ACT_STATUS_COUNT_MAX];
		for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++) {
			m_status_change[i] = new ActStatusPlayData();
			m_status_change[i].id = ACT_STATUS_CHANGE.NONE;
		}
		m_param = new ActParamData();
		
		m_st_change_time = new bool[(int)ACT_ST_SPECIAL.NUM];
		m_st_change_rate = new float[(int)ACT_ST_SPECIAL.NUM];
		
		m_slot_data = new ActParamSlotData();
		m_buff = new ActParamBuffData();

		// The sizes here set the largest attacker index that IsDamage and SetDamageUniq can accept
		// for each attacker type.
		m_damage_pl = ActDamageData.CreateWork(4);
		m_damage_en = ActDamageData.CreateWork(30);
		m_damage_enb = ActDamageData.CreateWork(5);
		m_damage_stg = ActDamageData.CreateWork(2);
		m_damage_my = new ActDamageData();

		m_mani_attack = new ActManipulateAttack();
		m_mani_move = new ActManipulateMove();

		m_attack_uniq_set = new int[ACT_ATTACK_JOB_SET_COUNT_MAX];
		
		// 状態異常レートを初期化
		m_st_change_rate = new float[(int)ACT_ST_SPECIAL.NUM];
		// 種族特効補正を初期化 
		m_slot_data.killer_hosei = new int[9];
		// 付加確率バフを初期化  
		m_slot_data.enc_prob = new int[4];
		// 特殊能力を初期化  
		m_slot_data.ability = new int[7];
		
		// Two floor-attack timers. InitBase zeroes both.
		m_damage_yuka_time = new float[2];
		
		m_st_param_damage = new float[(int)ACT_ST_PARAM.NUM];

		m_exist = ACT_EXIST.NONE;
		m_chara_type = ACT_CHARA_TYPE.PLAYER;
		m_ai = 0;
		m_job = 0;
		m_index = 0;
		m_speed = 0.0f;
		m_speedv = Vector3.zero;
		m_air = 0;
		m_rot_y = 0.0f;
		m_mot_id = 0;
		m_tgt_pos = Vector3.zero;
		m_tgt_rot_y = 0.0f;
		m_motion_state = 0;
		m_next_motion_state = 0;
		m_attack_motion_state = 0;
		m_warikomi_motion_state = 0;
		m_hit_radius = 0.0f;
		m_hit_coli_pos = Vector3.zero;
		m_attack_uniq = 0;
		m_se_end_frame = -1;
		m_charge_pow = 0.0f;
		m_charge_state = ACT_CHARGE_STATE.NONE;
		m_draw_wait = 0;
		m_hp = 0;
		m_no_event_timer = 0;
		m_move_speed = Vector3.zero;
		m_mot_speed = Vector3.zero;
		m_mot_stop_time = 0.0f;
		m_no_gravity = false;
		m_chara_scale = 1.0f;
		m_no_chara_scale_trans = false;
		m_shadow_off = false;
		m_no_target_flag = false;
		m_angle_hosei_rate = 0.6f;
		m_no_coli = 0;
		m_muteki_flag = false;
		m_jimen_y = 0.0f;
	}
	
	/// <summary>
	/// Subclasses supply world positions and rotations for their skeleton nodes.
	/// CalcEffectPlayMatrix uses them to place effects on a node.
	/// </summary>
	public abstract Vector3  GetNodePos(ACT_NODE node);
	public abstract Quaternion GetNodeRotation(ACT_NODE node);
	
	public abstract bool IsCalc();
	public abstract bool IsCalc_live();
	
	//------------------
	// 無敵動作のチェック
	// 無敵ありのフレーム、無敵なしのフレーム
	// 無敵は-1にしておけば最初がnoのフレーム
	// -2は無敵も無敵なしも無い場合の扱い
	//------------------
	protected virtual void GetInvincibleFrameNowMotion(out int _start_frame, out int _end_frame)
	{
		_start_frame = _end_frame = -1;
	}
	
	//--------------------------
	// ダメージでも回避でもない
	// なんらかの理由で問答無用
	// ダメージをとる判定がある
	// 場合にさらに加える処理
	//--------------------------
	protected virtual bool IsCompulsoryInvincible()
	{
		return m_muteki_flag;
	}
	
	//----------------------------------
	//　ヒット情報が指定されているか
	//　無敵時間中でないかのチェック
	//----------------------------------
	public bool IsDamage(ACT_CHARA_TYPE _attacker_type, int _attacker_index,
							int _attack_unique_id, 
							int _attack_id, ActAttackHitData _hit_data)
	{
		if (IsCompulsoryInvincible())
			return false;

		if (_hit_data == null ||
				_hit_data.damage_hit != ACT_DAMAGE.FORCE_DAMAGE)
		{
			int start_frame, end_frame;
			GetInvincibleFrameNowMotion(out start_frame, out end_frame);
			float now_frame = m_model.GetMotionFrame();
			// A start of -2 means invincible from the beginning of the motion; a start of 0 or
			// more means from that frame on. For example, a start of 5, an end of 12 and a current
			// frame of 8 give after_start and before_end both true, so the hit is refused.
			bool after_start = start_frame == -2 ||
								(start_frame >= 0 && now_frame >= start_frame);
			// An end of -3 means invincible until the motion ends; an end of 0 or more means up to
			// and including that frame.
			bool before_end = end_frame == -3 ||
								(end_frame >= 0 && now_frame <= end_frame);
			if (after_start && before_end)
			{
				return false;
			}

			// The MUTEKI flag comes from ExecStatus, so a status change that grants invincibility
			// blocks hits for as long as it is active.
			if (m_st_change_time[(int)ACT_ST_SPECIAL.MUTEKI])
			{
				return false;
			}
		}
		
		int at_hit_num = 0;
		ActDamageData damage = null;
		switch (_attacker_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			at_hit_num = ActLoadData.GetActAttackPlayerData(
						(ACT_ATTACK_PL)_attack_id).hit_count;
			damage = m_damage_pl[_attacker_index];
			break;
		
		case ACT_CHARA_TYPE.ENEMY:
			at_hit_num = ActLoadData.GetActAttackEnemyData(
						(ACT_ATTACK_EN)_attack_id).hit_count;
			damage = m_damage_en[_attacker_index];
			break;
		
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			at_hit_num = ActLoadData.GetActAttackEnemyBossData(
						(ACT_ATTACK_ENB)_attack_id).hit_count;
			damage = m_damage_enb[_attacker_index];
			break;
		
		// Stage attacks look up their hit count in the enemy attack table, but they keep their own
		// hit records in m_damage_stg.
		case ACT_CHARA_TYPE.STAGE:
			at_hit_num = ActLoadData.GetActAttackEnemyData(
						(ACT_ATTACK_EN)_attack_id).hit_count;
			damage = m_damage_stg[_attacker_index];
			break;
			
		case ACT_CHARA_TYPE.MY_PLAYER:
			at_hit_num = ActLoadData.GetActAttackPlayerData(
						(ACT_ATTACK_PL)_attack_id).hit_count;
			damage = m_damage_my;
			break;
		
		case ACT_CHARA_TYPE.MY_ENEMY:
			at_hit_num = ActLoadData.GetActAttackEnemyData(
						(ACT_ATTACK_EN)_attack_id).hit_count;
			damage = m_damage_my;
			break;

		case ACT_CHARA_TYPE.MY_ENEMY_BOSS:
			at_hit_num = ActLoadData.GetActAttackEnemyBossData(
						(ACT_ATTACK_ENB)_attack_id).hit_count;
			damage = m_damage_my;
			break;

		}
		
		if (damage != null) {
			// A new attack unique id means a different attack than the one recorded for this
			// attacker.
			if (damage.attack_unique != _attack_unique_id)
			{
				// Recovery hits skip the wait timer. For example, a heal from the same attacker
				// can land while its last damaging hit is still cooling down.
				bool fDamageTypeForce	= ( _hit_data != null &&
											_hit_data.at_damage_type == ACT_AT_DAMAGE_TYPE.RECOVERY);

				if (damage.wait_timer <= 0.0f || fDamageTypeForce) {
					return true;
				}
			}
			else
			{
				// Same attack again. For example, an attack with hit_count 3 counts at most three
				// times, each time after the gap that SetDamageUniq set has passed.
				if (damage.multi_count < at_hit_num &&
					 damage.wait_timer <= 0.0f) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// The three overloads below only fix the attacker type from the enum type of the attack id,
	/// then call the general IsDamage.
	/// </summary>
	public bool IsDamage(int _attacker_index, int _attack_unique_id, 
						 ACT_ATTACK_PL _attack_id, ActAttackHitData _hit_data)
	{
		return IsDamage(ACT_CHARA_TYPE.PLAYER, _attacker_index, 
			_attack_unique_id, (int)_attack_id, _hit_data);
	}
	
	public bool IsDamage(int _attacker_index, int _attack_unique_id, 
						 ACT_ATTACK_EN _attack_id, ActAttackHitData _hit_data)
	{
		return IsDamage(ACT_CHARA_TYPE.ENEMY, _attacker_index, 
			_attack_unique_id, (int)_attack_id, _hit_data);
	}
	
	public bool IsDamage(int _attacker_index, int _attack_unique_id, 
						 ACT_ATTACK_ENB _attack_id, ActAttackHitData _hit_data)
	{
		return IsDamage(ACT_CHARA_TYPE.ENEMY_BOSS, _attacker_index, 
						_attack_unique_id, (int)_attack_id, _hit_data);
	}
	
	/// <summary>
	/// Works out where an effect goes and which way it faces. The position is the node position,
	/// pushed along the line from the camera through the node, plus the data offset turned by the
	/// node or body rotation. The rotation is the node or body rotation combined with the data's
	/// own Euler angles. The DBGPRM terms add debug adjustments to each value.
	/// </summary>
	protected void CalcEffectPlayMatrix(out Vector3 _out_pos,
										out Quaternion _out_qua,
										ActEffectPlayData _effect_play,
										ACT_NODE _effect_node,
										float _offset_depth)
	{
		//---------------------------
		// ローカル値
		//---------------------------
		Vector3 pos = Vector3.zero;
		Vector3 o   = new Vector3(
							_effect_play.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, 
							_effect_play.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, 
							_effect_play.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
		
		Quaternion offqua = Quaternion.identity;
		Quaternion nodeqa = Quaternion.identity;

		//---------------------------
		// ローカル座標、回転を求める
		//---------------------------
		if (_effect_play.eff_node_type != ACT_EFF_NODE.NONE) {
			// Effects of node type NONE skip this step and keep pos at zero, so their offset o is
			// measured from the world origin.
			pos = GetNodePos(_effect_node);
			//------------------
			// カメラからの距離
			//------------------
			pos += (pos - Camera.main.transform.position).normalized * 
					(_effect_play.global_z + ActMain.DBGPRM.EFF_ADD_GLOBAL_Z) *
					_offset_depth;
		}
		
		if (_effect_play.eff_node_type == ACT_EFF_NODE.ZURASU2 || 
			_effect_play.eff_node_type == ACT_EFF_NODE.ZURASU3)
		{
			// The ZURASU types turn the offset by the character's yaw, while the effect itself
			// faces the opposite way, 180 degrees round.
			offqua = Quaternion.Euler(0, m_rot_y+180, 0);
			nodeqa = Quaternion.Euler(0, m_rot_y, 0);
		}
		else if (_effect_play.eff_node_type == ACT_EFF_NODE.ANIM ||
				 _effect_play.eff_node_type == ACT_EFF_NODE.ANIM2)
		{
			// The ANIM types follow the node's own animated rotation, both for the offset and for
			// the facing.
			offqua = GetNodeRotation(_effect_node);
			nodeqa = offqua;
		}

		//---------------------------
		// マトリックス変換（座標）
		//---------------------------
		Matrix4x4 mtx0 = Matrix4x4.TRS(pos, nodeqa, Vector3.one);
		Matrix4x4 mtx1 = Matrix4x4.TRS(o, Quaternion.identity, Vector3.one);
		// Column 3 of the combined matrix is its translation, pos plus nodeqa applied to o. For
		// example, a yaw of 90 degrees turns an offset of (0,0,1) into about (1,0,0) before it is
		// added to pos.
		_out_pos = (mtx0 * mtx1).GetColumn(3);

		//---------------------------
		// エフェクト向き
		//---------------------------
		Quaternion work_qua = Quaternion.identity;
		// Only DIR effects add their own Euler rotation; any other rot_type keeps just offqua.
		if (_effect_play.rot_type == ACT_EFF_ROT_TYPE.DIR) {
			work_qua = Quaternion.Euler(
					_effect_play.rx + ActMain.DBGPRM.EFFPL_ADD_OFS_RX,
					_effect_play.ry + ActMain.DBGPRM.EFFPL_ADD_OFS_RY,
					_effect_play.rz + ActMain.DBGPRM.EFFPL_ADD_OFS_RZ);
		}
	
		_out_qua = offqua * work_qua;
	}
	
	//------------------------------
	// エフェクト再生管理
	// エフェクトユニークは破棄しない
	//------------------------------
	protected void ExecuteEffectPlay()
	{
		float enchant_scale_num = 1.0f;	// 表示スケール値
		float scale_num = 1.0f;
		float scale_off_z = 0.0f;
		float motion_speed = 1.0f;		// モーション速度
		// The scale, the depth offset and, for enemies and bosses, the motion speed come from
		// per-job tables. Motion speed is stored as a percentage: 100 gives 1.0 and 50 makes the
		// effect clock run at half speed.
		switch (m_chara_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			ActPlayerData player_data;
			player_data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);
			enchant_scale_num = player_data.m_numEnchantScale;
			scale_num = player_data.m_numEffectScale;
			scale_off_z = player_data.m_numEffectOffsetZ;
			break;
		case ACT_CHARA_TYPE.ENEMY:
			ActEnemyData enemy_data;
			enemy_data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
			enchant_scale_num = enemy_data.eff_scale;
			scale_num = enemy_data.eff_scale;
			scale_off_z = enemy_data.eff_z;
			ActMotionEnemyData motion_enemy_data;
			motion_enemy_data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);
			motion_speed = motion_enemy_data.mot_speed[m_job] * 0.01f;	// モーション速度を搭載
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			ActEnemyBossData boss_data;
			boss_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_job);
			enchant_scale_num = boss_data.eff_scale;
			scale_num = boss_data.eff_scale;
			scale_off_z = boss_data.eff_z;
			ActMotionEnemyBossData motion_boss_data;
			motion_boss_data = ActLoadData.GetActMotionEnemyBossData((ACT_MOTION_ENB_STATE)m_motion_state);
			motion_speed = motion_boss_data.mot_speed[m_job] * 0.01f;	// モーション速度を搭載
			break;
		}

		for (int i = m_effect_stock.Length-1;i >= 0;i--)
		{
			ActEffectPlayStock st = m_effect_stock[i];
			ActEffectPlayData ep = st.GetActEffectPlayData();	// エフェクトプレイデータ
			
			if (ep == null) {
				continue;
			}
			
			//-----------------------
			// 参照ノード
			// m_BaseNodeが-1以外の場合有効な値が入っているのでそちらを使う。
			// そうでない場合は、元データを参照すること。
			//-----------------------
			ACT_NODE eff_node = st.m_BaseNode != (ACT_NODE)(-1) ? st.m_BaseNode : ep.eff_node;
			
			//----------------------------
			// エフェクトスケール
			//----------------------------
	        float	now_eff_scale	= 1.0f;
	        // no_chara_scale set to anything other than 0 keeps the effect at scale 1. Otherwise
	        // the enchant scale or the normal scale is used, as the slot was requested.
	        if (ep.no_chara_scale == 0) {
	           if(st.m_IsEnchantScale){
	        		now_eff_scale = enchant_scale_num;
	        	}else{
	        		now_eff_scale = scale_num;
	        	}
	        }
			
			//----------------------
			// 再生済みではない場合
			//----------------------
			if(!st.m_IsPlaying){
				float slow_rate = m_st_change_rate[(int)ACT_ST_SPECIAL.SLOW];
				
				// Effects marked slow_off are dropped instead of spawned while the character is
				// slowed, that is while the SLOW rate is below 1.
				if (slow_rate < 1.0f && ep.slow_off != 0) {
					st.Clear();
					continue;
				}
			
				// The effect spawns on the first frame that the play frame reaches the start
				// frame. Since the play frame grows in fractional steps, the exact frame number
				// may be passed over.
				if (st.m_PlayFrame >= ep.eff_start_frame + ActMain.DBGPRM.EFFPL_ADD_START_FRAME)
				{
					Vector3 world_pos;
					Quaternion world_qua;
					CalcEffectPlayMatrix(out world_pos, out world_qua,
										 ep, eff_node, scale_off_z);
					
					// SetEffect fills in the slot's work index and unique id by ref. The scale,
					// speed, position and end calls below all use that pair to find the running
					// effect.
					CEffectManager.SetEffect(ref st.m_EffectWorkIndex,
											 ref st.m_EffectWorkUnique,
											 ep.eff_id,
											 world_pos, world_qua);
					//--------------------
					// スケール
					//--------------------
					Vector3 eff_scale;
					eff_scale	= new Vector3(
										ep.sx+ActMain.DBGPRM.EFFPL_ADD_OFS_SX, 
										ep.sy+ActMain.DBGPRM.EFFPL_ADD_OFS_SY, 
										ep.sz+ActMain.DBGPRM.EFFPL_ADD_OFS_SZ);
					eff_scale	*=	now_eff_scale;
					CEffectManager.SetOffsetScale(ep.eff_id,
												  st.m_EffectWorkIndex,
												  st.m_EffectWorkUnique, eff_scale);

					//--------------------
					// 再生スピード
					//--------------------
					CEffectManager.SetPlaySpeed(ep.eff_id,
												st.m_EffectWorkIndex,
												st.m_EffectWorkUnique,
												ep.speed*slow_rate);			
						
					st.m_IsPlaying = true;	// 再生開始
				}
			}
			//---------------------
			else {
				// ZURASU3 and ANIM2 effects stay where they spawned. Every other type is moved
				// again each frame, and type NONE gets only a position, with no rotation.
				if (ep.eff_node_type != ACT_EFF_NODE.ZURASU3 &&
					ep.eff_node_type != ACT_EFF_NODE.ANIM2) {
					Vector3 world_pos;
					Quaternion world_qua;
					CalcEffectPlayMatrix(out world_pos, out world_qua,
										 ep, eff_node, scale_off_z);
					if (ep.eff_node_type == ACT_EFF_NODE.NONE) {
						CEffectManager.SetPos(ep.eff_id,
											  st.m_EffectWorkIndex,
											  st.m_EffectWorkUnique,
											  world_pos);
					}
					else {
						CEffectManager.SetPosRot(ep.eff_id,
												 st.m_EffectWorkIndex,
												 st.m_EffectWorkUnique,
												 world_pos, world_qua);
					}
				}
			
				//--------------
				// 終了
				//--------------
				if (ep.eff_end_frame != 0 && 
					st.m_PlayFrame >= ep.eff_end_frame + 
										ActMain.DBGPRM.EFFPL_ADD_END_FRAME) {
					if (!CEffectManager.IsEndEffect(ep.eff_id,
										 			 st.m_EffectWorkIndex,
													 st.m_EffectWorkUnique)) {
						CEffectManager.EndEffect(ep.eff_id,
											 	  st.m_EffectWorkIndex,
											 	  st.m_EffectWorkUnique,
												  ep.fade);
					}
					
					// The slot is cleared after the end request even when the effect is still
					// fading out, so the slot can be reused at once.
					st.Clear();
				}
				else if (CEffectManager.IsEndEffect(ep.eff_id,
											 		 st.m_EffectWorkIndex,
													 st.m_EffectWorkUnique)) {
					st.Clear();
				}
			}
			
			//------------------
			// 再生フレーム加算
			//------------------
			if (st.IsValid()){
				// While any of STUN, STOP or SLEEP is set, the play frame stays where it is.
				if( m_st_change_time[(int)ACT_ST_SPECIAL.STUN] == false &&
					m_st_change_time[(int)ACT_ST_SPECIAL.STOP] == false &&
					m_st_change_time[(int)ACT_ST_SPECIAL.SLEEP]== false)
				{
					// The frame clock runs at 30 frames per second of real time. For example, at
					// 60 updates a second with no slow and a motion speed of 1, the play frame
					// grows by 0.5 per update.
					st.m_PlayFrame += m_st_change_rate[(int)ACT_ST_SPECIAL.SLOW] *
					                  motion_speed *		// モーション速度を搭載
									  Time.deltaTime * 30.0f;
				}
			}
		}
	}
	
	protected int SetEffectPlay(ACT_CHARA_TYPE _character_type,
								int _play_id,
							    bool _is_valid_all_clear,
								ACT_NODE _base_node,
								bool _is_enchant_scale)
	{
		if (_play_id == -1)
			return -1;
		
		ACT_CHARA_TYPE act_type = ACT_CHARA_TYPE.NONE;
		if (_character_type == ACT_CHARA_TYPE.STAGE)
		{
			act_type = ACT_CHARA_TYPE.ENEMY;
		}
		else if (_character_type == ACT_CHARA_TYPE.MY_PLAYER)
		{
			if (m_chara_type == ACT_CHARA_TYPE.PLAYER)
			{
				act_type = ACT_CHARA_TYPE.PLAYER;
			}
		}
		else if (_character_type == ACT_CHARA_TYPE.MY_ENEMY)
		{
			if (m_chara_type == ACT_CHARA_TYPE.ENEMY)
			{
				act_type = ACT_CHARA_TYPE.ENEMY;
			}
		}
		else if (_character_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS)
		{
			if (m_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS)
			{
				act_type = ACT_CHARA_TYPE.ENEMY_BOSS;
			}
		}
		else
		{
			act_type = _character_type;
		}
		
		if (act_type != ACT_CHARA_TYPE.NONE)
		{
			for (int i = m_effect_stock.Length-1;i >= 0;i--)
			{
				ActEffectPlayStock st = m_effect_stock[i];
				// Set is called only for free slots, and its result also decides success, so a
				// slot that refuses the request leaves the search to go on to lower-numbered
				// slots.
				if (!st.IsValid() && st.Set(act_type, _play_id, _is_valid_all_clear, _base_node, _is_enchant_scale))
				{
					return i;
				}
			}
		}
		
		return -1;
	}
	
	protected int SetEffectPlay(ACT_CHARA_TYPE _character_type, int _play_id,
								 bool _is_valid_all_clear,
								 bool _is_enchant_scale)
	{
		// The overloads pass -1 as the base node, which ExecuteEffectPlay reads as "use the node
		// in the effect data", and false for the enchant scale when it is not given.
		return SetEffectPlay(_character_type, _play_id, _is_valid_all_clear,
				(ACT_NODE)(-1), _is_enchant_scale);
	}
	
	protected int SetEffectPlay(ACT_CHARA_TYPE _character_type, int _play_id,
							    bool _is_valid_all_clear,
								ACT_NODE _base_node)
	{
		return SetEffectPlay(_character_type, _play_id, _is_valid_all_clear,
				     _base_node, false);
	}
	
	protected int SetEffectPlay(ACT_CHARA_TYPE _character_type, int _play_id,
							    bool _is_valid_all_clear)
	{
		return SetEffectPlay(_character_type, _play_id, _is_valid_all_clear,
				   (ACT_NODE)(-1), false);
	}
	
	/// <summary>
	/// Finishes only the valid slots of this character's own data type that were requested with the
	/// all-clear flag. AllClearEffectPlayForce finishes every valid slot, and
	/// AllClearEffectPlaySearchPlayID finishes this type's slots with a given play id.
	/// </summary>
	public void AllClearEffectPlay()
	{
        for (int i = m_effect_stock.Length-1;i >= 0;i--)
		{
			ActEffectPlayStock st = m_effect_stock[i];
			if (st.IsValid() && 
				st.m_DataType == m_chara_type && st.m_IsValidAllClear)
			{
			 	st.Finish();
			}
		}
	}
	
	public void AllClearEffectPlayForce()
	{
		for (int i = m_effect_stock.Length-1;i >= 0;i--)
		{
			ActEffectPlayStock st = m_effect_stock[i];
			if (st.IsValid()) {
				st.Finish();
			}
		}
	}
	
	public void AllClearEffectPlaySearchPlayID(int _play_id)
	{
		for (int i = m_effect_stock.Length-1;i >= 0;i--)
		{
			ActEffectPlayStock st = m_effect_stock[i];
			if (st.IsValid() && st.m_DataType == m_chara_type &&
				st.m_EffectPlayID == _play_id)
			{
				st.Finish();
			}
		}
	}
	
	//------------------------------
	// 敵データ名称ID取得
	//------------------------------
	public static string GetActEnemyDataName(ACT_EN_JOB act_en)
	{
		string eval = string.Empty;
	
		if (act_en  < 0 || (int)act_en >= 34)
		{
			ActDef.DEBUG_BREAK();
			return eval;
		}
		
		eval = string.Format(MLTable.GetString(CActEnemyDataName.s_act_enemy_data_name_tbl[(int)act_en]), new object[0]);
		
		return eval;
	}
	
	//------------------------------
	// ボスデータ名称ID取得
	//------------------------------
	public static string GetActEnemyBossDataName(ACT_ENB_JOB act_enb)
	{
		string eval = string.Empty;
	
		if (act_enb  < 0 || (int)act_enb >= 12)
		{
			ActDef.DEBUG_BREAK();
			return eval;
		}
		
		eval = string.Format(MLTable.GetString(CActEnemyBossDataName.s_act_enemy_boss_data_name_tbl[(int)act_enb]), new object[0]);
		
		return eval;
	}
	
	//--------------------
	// pコマンドスキルアイコン
	//--------------------
	public static ActPlayerSkillIconData
		GetActPlayerSkillIconData(ACT_PL_SKILL skill_id)
	{
		if (skill_id == ACT_PL_SKILL.NONE) {
			skill_id = ACT_PL_SKILL.WARRI_01_ATTACK01;
		}
		return CActPlayerSkillIconData.s_ActPlayerSkillIconData[(int)skill_id];
	}

	//------------------------------
	// 敵の名前を取得
	//------------------------------
	public string GetEnemyName(ACT_EN_JOB act_en)
	{
		if (act_en  < 0 || (int)act_en >= 34)
		{
			ActDef.DEBUG_BREAK();
			return "over";
		}
	
		return "enemy_name";
	}
	
	//------------------------------
	// 敵の名前を取得
	//------------------------------
	public string GetEnemyBossName(ACT_ENB_JOB act_enb)
	{
		if (act_enb  < 0 || (int)act_enb >= 12)
		{
			ActDef.DEBUG_BREAK();
			return "over";
		}
	
		return "boss_name";
	}

	/// <summary>
	/// Signed angle from rot_y2 to rot_y1 in degrees, wrapped once into the range -180 to 180. For
	/// example, 170 and -170 give 340, which becomes -20. The wrap is applied only once, so inputs
	/// more than 540 degrees apart stay outside that range.
	/// </summary>
	public static float CalcKakudoGap(float rot_y1, float rot_y2)
	{
		float gap = rot_y1 - rot_y2;
		if (gap > 180 || gap < -180) {
			if (gap >= 0) {
				gap -= 360;
			}
			else {
				gap += 360;
			}
		}
		
		return gap;
	}

	/// <summary>
	/// Upward start speed that makes a thrown object reach tgt_pos. Flight time is the 3D distance
	/// divided by speed, and v0y = dy/t + 0.5*g*t. For example, a speed of 10 over a distance of 20
	/// gives t = 2, and with dy = 0 and g = 0.5 this gives v0y = 0.5. A speed of 0 hits the debug
	/// break and returns 0, because it would mean dividing by zero.
	/// </summary>
	public static float CalcHoubutu(float speed, float grav, Vector3 my_pos,
									Vector3 tgt_pos)
	{
		if (speed == 0) {
			ActDef.DEBUG_BREAK();
			return 0;
		}
		
		Vector3 tgt_pos_xz = tgt_pos;
		Vector3 my_pos_xz = my_pos;
		tgt_pos_xz.y = 0;
		my_pos_xz.y = 0;
		float kyori = Vector3.Distance(tgt_pos, my_pos);
		float jikan = kyori / speed;
		
		float v0y = ((tgt_pos.y - my_pos.y) / jikan + 0.5f * grav * jikan);
	
		return v0y;
	}

	//--------------------------------------
	// キャラ同士の当たり判定
	// 直線の場合、xがyで評価される
	// cx,cy,cr			
	//--------------------------------------	
	public static bool CalcColiCircleBoxXY(float cx, float cy, float cr,
										   float x1, float y1,
										   float x2, float y2,
										   float x3, float y3,
										   float x4, float y4)
	{
		float kyori_x, kyori_y;
		float kyori_p;
		float cr_p;
		
		float[] boxx = {x1,x2,x3,x4};
		float[] boxy = {y1,y2,y3,y4};

		for (int i = 0; i < 4; i++) {
			kyori_x = cx - boxx[i];
			kyori_y = cy - boxy[i];
			kyori_p = kyori_x * kyori_x + kyori_y * kyori_y;
			cr_p = cr * cr;
			if (kyori_p < cr_p) {
				return true;
			}
		}
		
		//--------------------------
		// 矩形内に円がある判定
		//--------------------------
		if (cx >= x1 && cx <= x3 && cy <= y1 && cy >= y2) {
			return true;
		}
		
		//--------------------------
		// 矩形が円内にめり込んでいる場合
		//--------------------------
		if (y1 > cy && y2 < cy && ActDef.ActAbsF(x1 - cx) < cr) {
			return true;
		}
		if (x2 < cx && x3 > cx && ActDef.ActAbsF(y2 - cy) < cr) {
			return true;
		}
		if (y4 > cy && y3 < cy && ActDef.ActAbsF(x3 - cx) < cr) {
			return true;
		}
		if (x1 < cx && x4 > cx && ActDef.ActAbsF(y1 - cy) < cr) {
			return true;
		}
		
		return false;
	}
	
	//--------------------------------------
	// 攻撃当たり判定
	//--------------------------------------
	public static bool CalcAttackColi(
			ref float	out_huki_rot_y,
			ActAttackHitData hit_data,
			float teki_frame,
			Vector3 pos_attack_coli,
			Vector3 my_pos,
			float my_radius,
			float at_radius_rate)
	{
		// Tests a target against one hit shape during its active frames. A circle is a 3D sphere
		// check with the summed radii; on a hit it also writes the angle, in degrees, of the line
		// from the attack point to the target. Any other shape is a box on the XZ plane, centered
		// on the attack point and not rotated, limited in height by y_min and y_max. The angle is
		// left unchanged for boxes and misses.
		bool result = false;
		
		if (teki_frame >= hit_data.start_f + ActMain.DBGPRM.HIT_ADD_START_FRAME &&
			teki_frame <= hit_data.end_f   + ActMain.DBGPRM.HIT_ADD_END_FRAME) {
			if(hit_data.katati == ACT_KATATI.CIRCLE) {
				float at_radius = hit_data.radius * at_radius_rate +
								ActMain.DBGPRM.HIT_ADD_RADIUS;
				float sa_x = my_pos.x - pos_attack_coli.x;
				float sa_y = my_pos.y - pos_attack_coli.y;
				float sa_z = my_pos.z - pos_attack_coli.z;
				float sa_p = sa_x*sa_x + sa_y*sa_y + sa_z*sa_z;
				// Squared distance is compared with the squared radius sum, which avoids a square
				// root. For example, radii 1 and 2 with the centers 2.5 apart give 6.25 <= 9, so
				// it is a hit.
				float r_p  = (my_radius + at_radius)*(my_radius + at_radius);
				if (sa_p <= r_p) {
					out_huki_rot_y = ActDef.RADtoDEG(
										ActDef.ActATan2(sa_x, sa_z));
					result = true;
				}
			}
			else {
				float box_width	 = hit_data.width;
				float box_height = hit_data.height;

				float left_up_x  = pos_attack_coli.x-box_width*0.5f;
				float left_up_z  = pos_attack_coli.z+box_height*0.5f;
				
				float left_dw_x  = pos_attack_coli.x-box_width*0.5f;
				float left_dw_z  = pos_attack_coli.z-box_height*0.5f;
				
				float right_dw_x = pos_attack_coli.x+box_width*0.5f;
				float right_dw_z = pos_attack_coli.z-box_height*0.5f;
				
				float right_up_x = pos_attack_coli.x+box_width*0.5f;
				float right_up_z = pos_attack_coli.z+box_height*0.5f;

				if (my_pos.y >= hit_data.y_min && my_pos.y <= hit_data.y_max) {
					// World z is passed as the 2D y, so in the corner order above the "up" corners
					// are the ones with the larger z.
					result = CalcColiCircleBoxXY(my_pos.x, my_pos.z, my_radius,
							left_up_x, left_up_z,
							left_dw_x, left_dw_z,
							right_dw_x, right_dw_z,
							right_up_x, right_up_z);
				}
			}
			
			if (result) {
				return true;
			}
		}
		
		return false;
	}
	
	//--------------------------------------
	// 攻撃フレーム判定
	//--------------------------------------
	public static bool CalcAttackFrame(
			ActAttackHitData hit_data,
			float teki_frame)
	{
		if (teki_frame >= hit_data.start_f + ActMain.DBGPRM.HIT_ADD_START_FRAME &&
			teki_frame <= hit_data.end_f   + ActMain.DBGPRM.HIT_ADD_END_FRAME) {
			
			return true;
		}
		
		return false;
	}

	//--------------------------------------
	// スキルアイテム種別の判定
	//--------------------------------------
	public static bool IsSkillItemType(ACT_MDL_ID id, int count)
	{
		if( count >= 0 )
		{
			return true;
		}
		return false;

	}

    //==========================================
    // 基本動作
    //==========================================

	public void InitBase()
	{
		m_exist = ACT_EXIST.ON;
		
		m_hit_radius = 1.0f;
		m_no_event_timer = 0;
		m_mot_stop_time = 0.0f;
		m_no_coli = 0;
		m_no_gravity = false;
		m_muteki_flag = false;
		
		for (int i = 0; i < (int)ACT_ST_SPECIAL.NUM; i++) {
			m_st_change_rate[i] = 1.0f;
		}
		
		//---------------------------
		// スロットデータの状態
		// 異常変数の初期値
		//---------------------------
		for (int i = 0;i < 9;i++) {
			m_slot_data.killer_hosei[i] = 0;
		}
		
		for (int i = 0;i < 4;i++) {
			m_slot_data.enc_prob[i] = 0;
		}
		
		for (int i = 0;i < 7;i++) {
			m_slot_data.ability[i] = 0;
		}

		//-------------------
		// ゆか攻撃タイマー
		//-------------------
		for (int i = 0;i < 2;i++) {
			m_damage_yuka_time[i] = 0;
		}

		//---------------------
		// 状態異常の
		// ダメージ値
		//---------------------
		for (int i = 0; i < (int)ACT_ST_PARAM.NUM; i++) {
			m_st_param_damage[i] = 0.0f;
		}

	    for (int i = m_effect_stock.Length-1;i >= 0;i--)
		{
			m_effect_stock[i].Clear();
		}
		
		m_draw_wait = 0;
	}
	
	/// <summary>
	/// Loads the body model and the shadow model. The shadow is parented to the body so that it
	/// follows it. Debug spheres, when enabled, are created under the body, placed at the origin
	/// and hidden.
	/// </summary>
	public void LoadBase(ACT_MDL_ID mdl_id)
	{
		m_model.Load(mdl_id);
		m_model_shadow.LoadNoCharaController(ACT_MDL_ID.SHADOW);
		m_model_shadow.m_mdl.transform.parent = m_model.m_mdl.transform;
		
		if (ActMain.DBGPRM.DEBUG_SPHERE) {
			string file_path = ActLoadData.GetFilePath(ACT_MDL_ID.DEBUGSPHERE); 
			GameObject obj = ResourceManager.Load(file_path) as GameObject;
			for (int i = 0;i < DEBUG_SPHERE_MAX;i++) {
				if (obj) {
					m_debug_sphere[i] = Object.Instantiate(obj) as GameObject;
					m_debug_sphere[i].transform.parent =
						m_model.m_mdl.transform;
					m_debug_sphere[i].transform.position = Vector3.zero;
					m_debug_sphere[i].transform.rotation = Quaternion.identity;
					m_debug_sphere[i].renderer.enabled = false;
				}
			}
			obj = null;
		}

	}
	
	/// <summary>
	/// Both the body and the shadow must have finished loading.
	/// </summary>
	public virtual bool IsLoadFinish()
	{
		bool r = true;
		
		if (!m_model.IsLoadFinish()) {
			r = false;
		}
		if (!m_model_shadow.IsLoadFinish()) {
			r = false;
		}
		
		return r;
	}
	
	/// <summary>
	/// Cleans up both models and destroys any debug spheres that were created. The array itself
	/// stays allocated.
	/// </summary>
	public void ReleaseBase()
	{
		m_model.Cleanup();
		m_model_shadow.Cleanup();

		//---------------------
		// デバッグスフィア
		//---------------------
		if (ActMain.DBGPRM.DEBUG_SPHERE) {
			for (int i = 0;i < DEBUG_SPHERE_MAX;i++) {
				if (m_debug_sphere[i] ) {
					Object.Destroy(m_debug_sphere[i]);
				}
			}
		}
	}
	
	public virtual void ExecBaseBefore()
	{
		// The model's current yaw becomes the starting point for Move's easing toward m_tgt_rot_y,
		// so heading changes made to the model elsewhere are picked up each frame.
		m_rot_y = m_model.m_rot_y;
		
		//-------------------
		// 描画待ち処理
		//-------------------
		if (m_draw_wait > 0) {
			m_draw_wait--;
		}
	}
	
	/// <summary>
	/// Order matters here. ExecStatus rebuilds the status flags and rates, SetBuff then copies
	/// those rates into m_buff, and ExecStParam then decays the status gauges. Calling SetBuff
	/// first would copy last frame's rates. Afterwards the shadow is shown or hidden, and the model
	/// is clamped to the floor.
	/// </summary>
	public void ExecBaseAfter()
	{
		//-------------------
		// 状態異常反映
		//-------------------
		ExecStatus();
		
		//-------------------
		// バフ情報を構築
		//-------------------
		SetBuff();
		
		//-------------------
		// 状態異常時間管理
		//-------------------
		ExecStParam();
		
		//-------------------
		// 影の表示切替
		//-------------------
		m_model_shadow.m_renderer.enabled = !m_shadow_off;
		
		Vector3 work_pos = m_model.m_mdl.transform.position;
		// The 0.1 tolerance lets small dips go uncorrected. Once the model is further below the
		// floor, the transform, m_pos and m_hosei_pos are all set to the floor height, so Move's
		// pull toward m_hosei_pos does not drag the model back under.
		if (work_pos.y < m_jimen_y - 0.1f) {
			work_pos.y = m_jimen_y;
			m_model.m_mdl.transform.position = work_pos;
			m_model.m_pos = work_pos;
			m_hosei_pos   = work_pos;
		}
	}
	
	/// <summary>
	/// Pulls root motion out of the animation and then updates effects. The root bone's change in
	/// local position since the last frame, turned by the character's rotation, becomes
	/// m_mot_speed, which Move adds to the movement. The root is then moved back to local x = z =
	/// 0, so the mesh itself stays centered and horizontal travel comes only from m_mot_speed.
	/// </summary>
	public virtual void LateExec()
	{
		Matrix4x4 chara_mat = Matrix4x4.TRS(
									Vector3.zero,
									m_model.m_mdl.transform.rotation,
									Vector4.one);
		
		// ルートboneのローカル座標
		Vector3 bone_pos = m_model.m_node_trans[((int)ACT_NODE.ROOT)].localPosition;
		
		// キャラ回転行列で計算。
		Vector3 mot_speed = chara_mat.MultiplyVector(bone_pos - m_model.m_mot_local_pos);
	
		if (m_no_chara_scale_trans) {
			
			m_mot_speed = new Vector3(mot_speed.x, 0, mot_speed.z);
			
			m_model.m_mot_local_pos = bone_pos;
			
			float new_root_y  = m_model.m_node_trans[(int)ACT_NODE.ROOT].localPosition.y;
			// With scale transfer off, the root height is divided by the scale, and the HOSEI node
			// takes up the difference. For example, a root y of 2 at a scale of 2 gives 1, so
			// HOSEI's y drops by 1.
			float wk_new_root_y = new_root_y / m_chara_scale;

			m_model.m_node_trans[(int)ACT_NODE.ROOT].localPosition = new Vector3(0, 
								new_root_y, 0);
			m_model.m_node_trans[(int)ACT_NODE.HOSEI].localPosition = new Vector3(0, 
								m_model.m_node_trans[(int)ACT_NODE.HOSEI].localPosition.y - new_root_y + wk_new_root_y, 0);
								
		}
		else {
			
			// Normal case: the horizontal root motion is multiplied by the character scale. For
			// example, a 0.1 step at a scale of 1.5 moves the character 0.15.
			m_mot_speed = new Vector3(mot_speed.x * m_chara_scale, 0, mot_speed.z * m_chara_scale);
			
			m_model.m_mot_local_pos = bone_pos;
			
			m_model.m_node_trans[(int)ACT_NODE.ROOT].localPosition = new Vector3(0, 
							m_model.m_node_trans[(int)ACT_NODE.ROOT].localPosition.y, 0);
			m_model.m_node_trans[(int)ACT_NODE.HOSEI].localPosition = new Vector3(0, 
							m_model.m_node_trans[(int)ACT_NODE.HOSEI].localPosition.y, 0);

		}
		
		// Effects update after the root node has been moved back, so the node positions used to
		// place them are this frame's final ones.
		ExecuteEffectPlay();	// エフェクト再生
	}
	
	//-----------------------
	// 状態異常
	//-----------------------
	public void ExecStatus()
	{
		//---------------------
		// 状態異常反映
		//---------------------
        for (int i = 0; i < (int)ACT_ST_SPECIAL.NUM; i++)
		{
			m_st_change_time[i] = false;
			m_st_change_rate[i] = 1.0f;
		}
		//---------------------
		// 付加確率バフの初期化
		//---------------------
		m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_POISON] = 0.0f;
		m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_PARALYSIS] = 0.0f;
		m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_FREEZE] = 0.0f;
		m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_STUN] = 0.0f;
		m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_SLEEP] = 0.0f;
		m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_BURN] = 0.0f;		

        for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++)
		{
			if (m_status_change[i].id != ACT_STATUS_CHANGE.NONE)
			{
				ActStatusChangeData data =
					ActLoadData.GetActStatusChangeData(
								m_status_change[i].id);
				
				// NONE and IKARI leave every flag and rate unchanged. A special not listed hits
				// the debug break.
				switch (data.special)
				{
				case ACT_ST_SPECIAL.NONE:		// 特殊なし
					break;
				case ACT_ST_SPECIAL.STOP:		// 停止
					m_st_change_time[(int)ACT_ST_SPECIAL.STOP] = true;
					break;
				case ACT_ST_SPECIAL.STUN:		// スタン
					m_st_change_time[(int)ACT_ST_SPECIAL.STUN] = true;
					break;
				case ACT_ST_SPECIAL.SLEEP:		// 眠り
					m_st_change_time[(int)ACT_ST_SPECIAL.SLEEP] = true;
					break;
				case ACT_ST_SPECIAL.SLOW:		// スロー
					m_st_change_time[(int)ACT_ST_SPECIAL.SLOW] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.SLOW] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.MUTEKI:		// 無敵
					m_st_change_time[(int)ACT_ST_SPECIAL.MUTEKI] = true;
					break;
				case ACT_ST_SPECIAL.IKARI:		// 怒り
					break;
				case ACT_ST_SPECIAL.PHY_AT_CHANGE:	// 物理攻撃変化
					m_st_change_time[(int)ACT_ST_SPECIAL.PHY_AT_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.PHY_AT_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.PHY_DF_CHANGE:	// 物理防御変化
					m_st_change_time[(int)ACT_ST_SPECIAL.PHY_DF_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.PHY_DF_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.MGC_AT_CHANGE:	// 魔法攻撃変化
					m_st_change_time[(int)ACT_ST_SPECIAL.MGC_AT_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.MGC_AT_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.MGC_DF_CHANGE:	// 魔法防御変化
					m_st_change_time[(int)ACT_ST_SPECIAL.MGC_DF_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.MGC_DF_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.CRITICAL_CHANGE:// クリティカル率変化
					m_st_change_time[(int)ACT_ST_SPECIAL.CRITICAL_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.CRITICAL_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.S_ARMOR:		// スーパーアーマー
					m_st_change_time[(int)ACT_ST_SPECIAL.S_ARMOR] = true;
					break;
				case ACT_ST_SPECIAL.KAIHUKU_CHANGE:// 回復力変化
					m_st_change_time[(int)ACT_ST_SPECIAL.KAIHUKU_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.KAIHUKU_CHANGE] *= data.val;
					break;
				case ACT_ST_SPECIAL.SP_KEIGEN:	// SP軽減
					m_st_change_time[(int)ACT_ST_SPECIAL.SP_KEIGEN] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.SP_KEIGEN] *= data.val;
					break;
				case ACT_ST_SPECIAL.SP_SPEED:		// スタイルゲージ速度
					m_st_change_time[(int)ACT_ST_SPECIAL.SP_SPEED] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.SP_SPEED] *= data.val;
					break;
				case ACT_ST_SPECIAL.ALL_AT_CHANGE:	// 両攻撃変化
					m_st_change_time[(int)ACT_ST_SPECIAL.ALL_AT_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ALL_AT_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ALL_DF_CHANGE:	// 両防御変化
					m_st_change_time[(int)ACT_ST_SPECIAL.ALL_DF_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ALL_DF_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ATTRI_CHANGE:	// 耐性変化
					m_st_change_time[(int)ACT_ST_SPECIAL.ATTRI_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ATTRI_CHANGE] *= 
							data.val * m_status_change[i].bust_rate;
					break;
				//---------------------------
				// 付加確率バフ用
				//---------------------------
				case ACT_ST_SPECIAL.ENC_POISON:
					m_st_change_time[(int)ACT_ST_SPECIAL.ENC_POISON] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_POISON] += 
							data.val * m_status_change[i].bust_rate;	
					break;
				case ACT_ST_SPECIAL.ENC_PARALYSIS:
					m_st_change_time[(int)ACT_ST_SPECIAL.ENC_PARALYSIS] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_PARALYSIS] += 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_FREEZE:
					m_st_change_time[(int)ACT_ST_SPECIAL.ENC_FREEZE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_FREEZE] += 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_STUN:
					m_st_change_time[(int)ACT_ST_SPECIAL.ENC_STUN] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_STUN] += 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_SLEEP:
					m_st_change_time[(int)ACT_ST_SPECIAL.ENC_SLEEP] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_SLEEP] += 
							data.val * m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_BURN:
					m_st_change_time[(int)ACT_ST_SPECIAL.ENC_BURN] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ENC_BURN] += 
							data.val * m_status_change[i].bust_rate;
					break;
				//---------------------------
				// ARMOR用
				//---------------------------
				case ACT_ST_SPECIAL.ARMOR_CHANGE:	// 防御値変化
					m_st_change_time[(int)ACT_ST_SPECIAL.ARMOR_CHANGE] = true;
					m_st_change_rate[(int)ACT_ST_SPECIAL.ARMOR_CHANGE] += 
							data.val;
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
			}
		}
	}
	
	//---------------------------
	// 状態異常ダメージ値計算
	//---------------------------
	public void ExecStParam()
	{
		ActStParamData st_param = m_slot_data.st_param;
		for (int i = 0; i < (int)ACT_ST_PARAM.NUM; i++) {
			
			float recov = st_param.recover[i] * Time.deltaTime;

			m_st_param_damage[i] -= recov;
			if (m_st_param_damage[i] < 0) {
				m_st_param_damage[i] = 0;
			}
		}
	}
	
	//---------------------------
	// 状態異常計算のみ 
	//---------------------------
	public virtual byte CalcStParam(ACT_ST_PARAM st_param_id,
									int val,
									bool s_armor, bool is_no_damage)
	{
		
		byte result = 0;

		
		if (st_param_id == ACT_ST_PARAM.NONE) {
			return result;
		}
		
		if (IsStParam(st_param_id)) {
			return result;
		}
		
		ActStParamData st_param = m_slot_data.st_param;

		if (st_param_id == ACT_ST_PARAM.STAGGER ||
			st_param_id == ACT_ST_PARAM.FLINCH ||
			st_param_id == ACT_ST_PARAM.KB) {
			
			if (s_armor && ActMain.CTLPRM != null) {
				val -= ActMain.CTLPRM.SUPER_ARMOR_STAGGER;
			}
			val -= m_buff.armor_buff;
			
			// Durability is a flat threshold here. For example, durability 30 against val 40
			// triggers, and against val 30 it does not.
			if (st_param.durability[(int)st_param_id] < val) {
				result = 1;
			}
		}
		//------------------------------
		// ダメージ、減少タイプ計算
		//------------------------------
		else {
			
			float work_dmg = m_st_param_damage[(int)st_param_id];
			           
			// For example, durability 20, val 50 and a gauge of 70 give 70 + 0.8 * 50 = 110, which
			// reaches 100 and triggers for a non-boss.
			work_dmg += (1.0f - (st_param.durability[
								(int)st_param_id])*0.01f) * val;

			if (m_chara_type == ACT_CHARA_TYPE.PLAYER) {
				// For players, a hit whose val is below their durability adds nothing to the
				// gauge, however much is already stored.
				if (st_param.durability[(int)st_param_id] > val) {
					work_dmg = 0;
				}
			}
			
			
			if( is_no_damage == true )	//ダメージ原因の起動用
			{
				work_dmg = 0;
			}
			
			//---------------------------------------------
			//状態異常用のレジストが100から300になったので追加
			//---------------------------------------------
			
			if(m_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS)
			{
				if (work_dmg >= 300) {
					result = 1;
				}
			}
			else
			{
				
				if (work_dmg >= 100) {
					result = 1;
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// True when the status change that st_param_id produces for this character type is already in
	/// a slot. STAGGER, FLINCH and KB produce no status change, so they always give false. The same
	/// holds for character types other than the three handled.
	/// </summary>
	public bool IsStParam(ACT_ST_PARAM st_param_id)
	{
		ACT_STATUS_CHANGE st_change_id = ACT_STATUS_CHANGE.NONE;
		
		switch (m_chara_type)
		{
		
		case ACT_CHARA_TYPE.PLAYER:

			switch (st_param_id) {
			case ACT_ST_PARAM.STAGGER:
				break;
			case ACT_ST_PARAM.POISON:
				st_change_id = ACT_STATUS_CHANGE.PL_ST_DMG_POISUN;
				break;
			case ACT_ST_PARAM.FLINCH:
				break;
			case ACT_ST_PARAM.PARALYSIS:
				st_change_id = ACT_STATUS_CHANGE.PL_ST_DMG_PARALYSIS;
				break;
			case ACT_ST_PARAM.FREEZE:
				st_change_id = ACT_STATUS_CHANGE.PL_ST_DMG_FREEZE;
				break;
			case ACT_ST_PARAM.STUN:
				st_change_id = ACT_STATUS_CHANGE.PL_ST_DMG_STUN;
				break;
			case ACT_ST_PARAM.SLEEP:
				st_change_id = ACT_STATUS_CHANGE.PL_ST_DMG_SLEEP;
				break;
			case ACT_ST_PARAM.BURN:
				st_change_id = ACT_STATUS_CHANGE.PL_ST_DMG_BURN;
				break;
			case ACT_ST_PARAM.KB:
				break;
			case ACT_ST_PARAM.CURSE:
				st_change_id = ACT_STATUS_CHANGE.PL_ST_DMG_CURSE;
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			
			break;
			
		case ACT_CHARA_TYPE.ENEMY:
			
			switch (st_param_id) {
			case ACT_ST_PARAM.STAGGER:
				break;
			case ACT_ST_PARAM.POISON:
				st_change_id = ACT_STATUS_CHANGE.EN_ST_DMG_POISUN;
				break;
			case ACT_ST_PARAM.FLINCH:
				break;
			case ACT_ST_PARAM.PARALYSIS:
				st_change_id = ACT_STATUS_CHANGE.EN_ST_DMG_PARALYSIS;
				break;
			case ACT_ST_PARAM.FREEZE:
				st_change_id = ACT_STATUS_CHANGE.EN_ST_DMG_FREEZE;
				break;
			case ACT_ST_PARAM.STUN:
				st_change_id = ACT_STATUS_CHANGE.EN_ST_DMG_STUN;
				break;
			case ACT_ST_PARAM.SLEEP:
				st_change_id = ACT_STATUS_CHANGE.EN_ST_DMG_SLEEP;
				break;
			case ACT_ST_PARAM.BURN:
				st_change_id = ACT_STATUS_CHANGE.EN_ST_DMG_BURN;
				break;
			case ACT_ST_PARAM.KB:
				break;
			case ACT_ST_PARAM.CURSE:
				st_change_id = ACT_STATUS_CHANGE.EN_ST_DMG_CURSE;
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			break;
			
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			
			switch (st_param_id) {
			case ACT_ST_PARAM.STAGGER:
				break;
			case ACT_ST_PARAM.POISON:
				st_change_id = ACT_STATUS_CHANGE.ENB_ST_DMG_POISUN;
				break;
			case ACT_ST_PARAM.FLINCH:
				break;
			case ACT_ST_PARAM.PARALYSIS:
				st_change_id = ACT_STATUS_CHANGE.ENB_ST_DMG_PARALYSIS;
				break;
			case ACT_ST_PARAM.FREEZE:
				st_change_id = ACT_STATUS_CHANGE.ENB_ST_DMG_FREEZE;
				break;
			case ACT_ST_PARAM.STUN:
				st_change_id = ACT_STATUS_CHANGE.ENB_ST_DMG_STUN;
				break;
			case ACT_ST_PARAM.SLEEP:
				st_change_id = ACT_STATUS_CHANGE.ENB_ST_DMG_SLEEP;
				break;
			case ACT_ST_PARAM.BURN:
				st_change_id = ACT_STATUS_CHANGE.ENB_ST_DMG_BURN;
				break;
			case ACT_ST_PARAM.KB:
				break;
			case ACT_ST_PARAM.CURSE:
				st_change_id = ACT_STATUS_CHANGE.ENB_ST_DMG_CURSE;
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			break;
		}
		
		if (st_change_id != ACT_STATUS_CHANGE.NONE) {
			for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++) {
				if (st_change_id == m_status_change[i].id) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Adds the status gauge damage of val to st_param_id and returns the amount added, cut to an
	/// int. Reaching the threshold (300 for bosses, 100 otherwise) resets the gauge to 0. When
	/// result_st_param_id is not NONE, the gauge is also reset and the matching status change is
	/// applied at bust rate 1. The debug setting, when present, forces both ids and uses a val of
	/// 200.
	/// </summary>
	public int SetStParam(ACT_ST_PARAM result_st_param_id,
						  ACT_ST_PARAM st_param_id, int val)
	{
		int r = 0;
		
		if (ActMain.DBGPRM.HIT_FORCE_ST_PARAM != ACT_ST_PARAM.NONE) {
			result_st_param_id = ActMain.DBGPRM.HIT_FORCE_ST_PARAM;
			st_param_id = ActMain.DBGPRM.HIT_FORCE_ST_PARAM;
			val = 200;
		}
		
		if (st_param_id == ACT_ST_PARAM.NONE) {
			return r;
		}
		
		if (IsStParam(st_param_id)) {
			return 0;
		}
		
		ActStParamData st_param = m_slot_data.st_param;
		
		// Same formula as CalcStParam without the stored gauge. For example, durability 40 and val
		// 50 give 0.6 * 50 = 30.
		float work_dmg = (1.0f - (st_param.durability[
							(int)st_param_id])*0.01f) * val;

		if (m_chara_type == ACT_CHARA_TYPE.PLAYER) {
			if (st_param.durability[(int)st_param_id] > val) {
				work_dmg = 0;
			}
		}

		r = (int)work_dmg;
		m_st_param_damage[(int)st_param_id] += work_dmg;
		
		if (m_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS) {
			if (m_st_param_damage[(int)st_param_id] >= 300) {
				m_st_param_damage[(int)st_param_id] = 0;
			}
		}
		else if (m_st_param_damage[(int)st_param_id] >= 100) {
			m_st_param_damage[(int)st_param_id] = 0;
		}

		// The status applied comes from result_st_param_id, while the gauge reset uses
		// st_param_id. Callers can therefore trigger a status other than the one whose gauge was
		// filled.
		if (result_st_param_id != ACT_ST_PARAM.NONE) {
			
			m_st_param_damage[(int)st_param_id] = 0;
			
			bool gap_flag = false;
			float gap_time = 0;
			
			switch (m_chara_type) {
			
			case ACT_CHARA_TYPE.PLAYER:
				switch (result_st_param_id) {
				case ACT_ST_PARAM.STAGGER:
					break;
				case ACT_ST_PARAM.POISON:
					SetStatusChange(
						ACT_STATUS_CHANGE.PL_ST_DMG_POISUN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.FLINCH:
					break;
				case ACT_ST_PARAM.PARALYSIS:
					SetStatusChange(
						ACT_STATUS_CHANGE.PL_ST_DMG_PARALYSIS,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.FREEZE:
					SetStatusChange(
						ACT_STATUS_CHANGE.PL_ST_DMG_FREEZE,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.STUN:
					SetStatusChange(
						ACT_STATUS_CHANGE.PL_ST_DMG_STUN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.SLEEP:
					SetStatusChange(
						ACT_STATUS_CHANGE.PL_ST_DMG_SLEEP,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.BURN:
					SetStatusChange(
						ACT_STATUS_CHANGE.PL_ST_DMG_BURN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.KB:
					break;
				case ACT_ST_PARAM.CURSE:
					SetStatusChange(
						ACT_STATUS_CHANGE.PL_ST_DMG_CURSE,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				break;
				
			case ACT_CHARA_TYPE.ENEMY:
				switch (result_st_param_id) {
				case ACT_ST_PARAM.STAGGER:
					break;
				case ACT_ST_PARAM.POISON:
					SetStatusChange(
						ACT_STATUS_CHANGE.EN_ST_DMG_POISUN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.FLINCH:
					break;
				case ACT_ST_PARAM.PARALYSIS:
					SetStatusChange(
						ACT_STATUS_CHANGE.EN_ST_DMG_PARALYSIS,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.FREEZE:
					SetStatusChange(
						ACT_STATUS_CHANGE.EN_ST_DMG_FREEZE,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.STUN:
					SetStatusChange(
						ACT_STATUS_CHANGE.EN_ST_DMG_STUN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.SLEEP:
					SetStatusChange(
						ACT_STATUS_CHANGE.EN_ST_DMG_SLEEP,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.BURN:
					SetStatusChange(
						ACT_STATUS_CHANGE.EN_ST_DMG_BURN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.KB:
					break;
				case ACT_ST_PARAM.CURSE:
					SetStatusChange(
						ACT_STATUS_CHANGE.EN_ST_DMG_CURSE,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				break;
				
			case ACT_CHARA_TYPE.ENEMY_BOSS:
				switch (result_st_param_id) {
				case ACT_ST_PARAM.STAGGER:
					break;
				case ACT_ST_PARAM.POISON:
					SetStatusChange(
						ACT_STATUS_CHANGE.ENB_ST_DMG_POISUN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.FLINCH:
					break;
				case ACT_ST_PARAM.PARALYSIS:
					SetStatusChange(
						ACT_STATUS_CHANGE.ENB_ST_DMG_PARALYSIS,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.FREEZE:
					SetStatusChange(
						ACT_STATUS_CHANGE.ENB_ST_DMG_FREEZE,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.STUN:
					SetStatusChange(
						ACT_STATUS_CHANGE.ENB_ST_DMG_STUN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.SLEEP:
					SetStatusChange(
						ACT_STATUS_CHANGE.ENB_ST_DMG_SLEEP,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.BURN:
					SetStatusChange(
						ACT_STATUS_CHANGE.ENB_ST_DMG_BURN,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				case ACT_ST_PARAM.KB:
					break;
				case ACT_ST_PARAM.CURSE:
					SetStatusChange(
						ACT_STATUS_CHANGE.ENB_ST_DMG_CURSE,
						m_chara_type,
						1.0f,
						gap_flag, gap_time);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
		}
		
		return r;
	}
	
	/// <summary>
	/// Works out this frame's movement into m_move_speed; nothing here moves the model. The sum is:
	/// 5% of the gap to m_hosei_pos, a step toward m_tgt_pos at m_speed when move_lock is 0, the
	/// momentum in m_speedv after braking and gravity, and the root motion in m_mot_speed. It also
	/// eases m_rot_y toward m_tgt_rot_y and handles landing. The result is SETTI on landing and
	/// NONE otherwise, and always NONE for STOP.
	/// </summary>
	public ACT_MOVE Move(int ang_lock, int move_lock, int kosi_coli,
					 	MANI_MOVE_TYPE move_type)
	{
        ACT_MOVE result = ACT_MOVE.NONE;

		/*** １モーションの動きの速さ ***/
        m_move_speed = Vector3.zero;

        /*** 補正値まで直線距離を求める ***/
        m_move_speed += (m_hosei_pos - m_model.m_mdl.transform.position) * 
						0.05f; //補正値を徐々に近づける

		if (move_lock == 0) {
			
            /*** 方向ベクトル作成 ***/
			Vector3 dist = m_tgt_pos - m_model.m_pos;
			float kyori = Vector3.Distance(m_tgt_pos, m_model.m_pos);
			
            // The step is taken only while the target is at least one step away, so the character
            // does not overshoot. For example, a speed of 0.2 stops it once it is within 0.2 of
            // the target.
            if (kyori > 0 && kyori >= m_speed) {

                Vector3 move_dir = Vector3.Normalize(dist);

                /*** 速さを考慮しベクトル変動 ***/
                Vector3 sa_ret = move_dir * m_speed;
				
				// The strafe types turn the step within the XZ plane. WALK_LEFT turns (x,z) into
				// (z,-x), so a step of (0,1) becomes (1,0). WALK_RIGHT turns it into (-z,x),
				// giving (-1,0). WALK_BACK flips it to (-x,-z).
				if (move_type == MANI_MOVE_TYPE.WALK_LEFT) {
					float sa_x = -1;
					float sa_z  = 0;
					float ret_x = sa_ret.x * sa_z - sa_ret.z * sa_x;
					float ret_z = sa_ret.x * sa_x + sa_ret.z * sa_z;
					sa_ret.x = ret_x;
					sa_ret.z = ret_z;
				}
				else if (move_type == MANI_MOVE_TYPE.WALK_RIGHT) {
					float sa_x = 1;
					float sa_z  = 0;
					float ret_x = sa_ret.x * sa_z - sa_ret.z * sa_x;
					float ret_z = sa_ret.x * sa_x + sa_ret.z * sa_z;
					sa_ret.x = ret_x;
					sa_ret.z = ret_z;
				}
				else if (move_type == MANI_MOVE_TYPE.WALK_BACK) {
					float sa_x = 0;	
					float sa_z  = -1;
					float ret_x = sa_ret.x * sa_z - sa_ret.z * sa_x;
					float ret_z = sa_ret.x * sa_x + sa_ret.z * sa_z;
					sa_ret.x = ret_x;
					sa_ret.z = ret_z;
				}
				
                //-----------------------------
                // スロー状態のみ速度変更
                //-----------------------------
                sa_ret *= m_st_change_rate[(int)ACT_ST_SPECIAL.SLOW];

                sa_ret.y = 0;
                // Multiplying by deltaTime times 60 makes m_speed a distance per 1/60 second, so
                // the speed on the ground does not depend on the frame rate.
                m_move_speed += sa_ret * Time.deltaTime * 60.0f;
            }
		}
        
        //------------------------
        // 空にいる場合
        //------------------------
        if (m_air == 1) {
            m_speedv.x = m_speedv.x * AIR_SPEED_BRAKE;
           	m_speedv.z = m_speedv.z * AIR_SPEED_BRAKE;
            m_speedv.y = m_speedv.y - GRAVITY * Time.deltaTime;
        }
        //------------------------
        // 地面にいる場合
        //------------------------
        else {
            m_speedv.x = m_speedv.x * SPEED_BRAKE;
            m_speedv.y = m_speedv.y - GRAVITY * Time.deltaTime;
            m_speedv.z = m_speedv.z * SPEED_BRAKE;
        }

        //------------------------
        // バグ防止処理
        //------------------------
		if (m_model.m_chara_controller.isGrounded && m_speedv.y < 0) {
            m_speedv.y = 0;
        }
        
        //--------------------------
        // 重力を使わない場合
        //--------------------------
        if (m_no_gravity) {
        	m_speedv.y = 0;
        }
        
        m_move_speed += m_speedv;
		
		m_move_speed += m_mot_speed;

        /*** 方向の加算 ***/
		if (ang_lock == 0) {
			
			// If the plain difference is more than half a turn, m_rot_y is shifted by 360 so the
			// easing takes the short way round. For example, a yaw of 170 toward -170 becomes -190
			// toward -170, and a rate of 0.6 then gives -178.
			float gap = m_tgt_rot_y - m_rot_y;
			if (gap > 180 || gap < -180) {
				if (m_rot_y >= 0) {
					m_rot_y -= 360;
				}
				else {
					m_rot_y += 360;
				}
			}
			
			m_rot_y += (m_tgt_rot_y - m_rot_y) * m_angle_hosei_rate;
		}
		
		result = StageColli();

        if (m_air == 1) {

			bool chk_gro    = false;
			chk_gro 		= m_model.m_chara_controller.isGrounded;
        	
        	// 上昇中は押し出されない
        	if (m_speedv.y > 0) {
        		chk_gro = false;
        	}
            
            /*** 反射 ***/
            if (move_type == MANI_MOVE_TYPE.STOP) {
                if (chk_gro) {
                    m_speedv.y = 0;
                    m_speedv.x = m_speedv.x * HANEKAERI_BRAKE;
					m_speedv.z = m_speedv.z * HANEKAERI_BRAKE;
                }
            }
            else {

                if (chk_gro) {
                    m_air = 0;
                    m_model.m_pos.y = 0;
                    m_speedv.y = 0;
                    result = ACT_MOVE.SETTI;
                    m_speedv.x = m_speedv.x * HANEKAERI_BRAKE;
					m_speedv.z = m_speedv.z * HANEKAERI_BRAKE;
                }
            }
		}

		if (move_type == MANI_MOVE_TYPE.STOP) {
		    result = ACT_MOVE.NONE;
		}
        
		return result;
	}
	
	public ACT_MOVE StageColli()
	{
        ACT_MOVE result = ACT_MOVE.NONE;
		return result;
	}
	
    /// <summary>
    /// Finishes the status's effect when its slot still holds a valid effect of this character's
    /// type, then returns the status slot to empty. bust_rate is left as it is; SetStatusChange
    /// overwrites it when the slot is used again.
    /// </summary>
    protected void EndStatusChange(ActStatusPlayData _status_change)
    {
        if (_status_change.eff_play_idx >= 0)
        {
			ActEffectPlayStock st = m_effect_stock[_status_change.eff_play_idx];
        	if (st.IsValid() && st.m_DataType == m_chara_type) {
				st.Finish();
			}
        }
        
		_status_change.id = ACT_STATUS_CHANGE.NONE;
		_status_change.time = 0.0f;
		_status_change.wait_time = 0.0f;
		_status_change.gap_count = 0.0f;
		_status_change.eff_play_idx = -1;
    }
    
	/// <summary>
	/// Ends every active status whose table entry has the given special. Slots whose data lookup
	/// gives null are skipped.
	/// </summary>
	public void EndStatusChangeType(ACT_ST_SPECIAL _special)
	{
        for (int i = ACT_STATUS_COUNT_MAX-1; i >= 0; i--)
        {
            ActStatusPlayData sc = m_status_change[i];
            ActStatusChangeData sc_data = ActLoadData.GetActStatusChangeData(sc.id);
            if (sc_data != null && sc_data.special == _special) {
        	    EndStatusChange(sc);
            }
        }
	}
	
	public void EndStatusChange(int idx)
	{
        ActStatusPlayData sc = m_status_change[idx];
        if (sc.id != ACT_STATUS_CHANGE.NONE) {
        	EndStatusChange(sc);
        }
	}
	
	/// <summary>
	/// Ends every status, then sets all flags to false and all rates to 1 until ExecStatus rebuilds
	/// them.
	/// </summary>
	public void StatusChangeAllClear()
	{
		//---------------------
		// 状態異常全クリア
		//---------------------
		for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++)
		{
			EndStatusChange(i);
		}
		for (int i = 0; i < (int)ACT_ST_SPECIAL.NUM; i++)
		{
			m_st_change_time[i] = false;
			m_st_change_rate[i] = 1.0f;
		}
	}
	
	/// <summary>
	/// Ends only statuses whose icon type is in the flagged list: the ailments (poison, paralysis,
	/// sleep, freeze, curse, stun, burn), anger, capture, stop and the three DOWN types. UP,
	/// HPSP_PLUS and DF_PLUS statuses stay. The flags and rates are then set back to neutral until
	/// the next ExecStatus.
	/// </summary>
	public void StatusChangeDownClear()
	{
		for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++)
		{
			if (m_status_change[i].id != ACT_STATUS_CHANGE.NONE)
			{
				ActStatusChangeData data =
					ActLoadData.GetActStatusChangeData(
								m_status_change[i].id);
				
				int flag = 0;
				
				switch (data.type)
				{
				case ACT_ST_ICON_TYPE.NONE:
					break;
				case ACT_ST_ICON_TYPE.POISON:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.PARALYSIS:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.SLEEP:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.FREEZE:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.CURSE:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.STUN:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.BURN:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.ANGER:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.CAPTURE:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.STOP:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.AT_UP:
					break;
				case ACT_ST_ICON_TYPE.DF_UP:
					break;
				case ACT_ST_ICON_TYPE.MV_UP:
					break;
				case ACT_ST_ICON_TYPE.AT_DOWN:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.DF_DOWN:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.MV_DOWN:
					flag = 1;
					break;
				case ACT_ST_ICON_TYPE.HPSP_PLUS:
					break;
				case ACT_ST_ICON_TYPE.DF_PLUS:
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				
				if (flag == 1) {
					EndStatusChange(i);
				}
			}
		}

		for (int i = 0; i < (int)ACT_ST_SPECIAL.NUM; i++)
		{
			m_st_change_time[i] = false;
			m_st_change_rate[i] = 1.0f;
		}
	}

	/// <summary>
	/// Applies status change id and returns its slot index, or -1. IKARI and MESSAGE types hit the
	/// debug break. PL_SKILL_AILMENT clears the statuses that StatusChangeDownClear removes and
	/// shows its text. Any other id reuses a slot already holding the same id, which refreshes its
	/// timers and restarts its effect from frame 0, or takes the first empty slot and starts a new
	/// effect. When change_flag is set, change_time replaces the table duration.
	/// </summary>
	public int SetStatusChange(ACT_STATUS_CHANGE id, ACT_CHARA_TYPE chara_type,
		float bust_rate, bool change_flag, float change_time)
	{
		if (id == ACT_STATUS_CHANGE.NONE) {
			return -1;
		}
		
		int r = -1;
		int exist_flag = 0;
		int eff_idx = -1;
		
		ActStatusChangeData data = ActLoadData.GetActStatusChangeData(id);
		
		//--------------
		// メッセージタイプはここから入らない
		//--------------
		if (data.special == ACT_ST_SPECIAL.IKARI ||
			data.special == ACT_ST_SPECIAL.MESSAGE1 ||
			data.special == ACT_ST_SPECIAL.MESSAGE2 ) {
			ActDef.DEBUG_BREAK();
		}
		//----------------------------------
		// 状態異常を全て直すスキルを使用した場合
		//----------------------------------
		else if (id == ACT_STATUS_CHANGE.PL_SKILL_AILMENT)
		{
			StatusChangeDownClear();
			ActMain.m_ui.SetStatusChangeMoji(m_model.m_pos, data.moji);
		}
		else {
		
			//---------------------------
			// 有効なデータを探す
			//---------------------------
			for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++)
			{
				if (m_status_change[i].id == id) {
					r = i;
					exist_flag = 1;
					eff_idx = m_status_change[r].eff_play_idx;
					break;
				}
				else if (m_status_change[i].id == ACT_STATUS_CHANGE.NONE) {
					r = i;
					break;
				}
			}
			
			if (r != -1)
			{
				m_status_change[r].id = id;
				m_status_change[r].time = data.time;
				m_status_change[r].gap_count = 0;
				// Reset to -1 first. The branches below then store either the new effect slot or,
				// when refreshing, the old index again.
				m_status_change[r].eff_play_idx = -1;
				m_status_change[r].bust_rate = bust_rate;
				m_status_change[r].wait_time = data.wait_time;
				
				if (change_flag) {
					m_status_change[r].time = change_time;
				}
				
				ActMain.m_ui.SetStatusChangeMoji(m_model.m_pos, data.moji);
				
				if (data.eff != -1) {
					//---------------------------
					// 新規の場合
					//---------------------------
					if (exist_flag == 0) {
						// A new status gets its own effect slot. SetEffectPlay returns -1 when no
						// slot is free, and EndStatusChange checks for a negative index before it
						// touches the effect.
						m_status_change[r].eff_play_idx =
							SetEffectPlay(chara_type, (int)data.eff, false);
					}
					//---------------------------
					// 存在状態異常の場合
					// エフェクトが生きている場合
					// フレームを最初から再生する必要がある
					//---------------------------
					else {
						m_status_change[r].eff_play_idx = eff_idx;
						ActEffectPlayStock st = eff_idx >= 0 ? m_effect_stock[eff_idx] : null;
						if (st != null && st.IsValid()) {
							// Setting the play frame back to 0 makes ExecuteEffectPlay restart the
							// running effect's timeline, so the end frame is measured from the
							// refresh.
							st.m_PlayFrame = 0;
						}
					}
				}
			}
			else {
				ActDef.DEBUG_BREAK();
			}
		}
		
		return r;

	}
	
	//-------------------
	// ダメージ処理
	// 属性判定対象外
	//-------------------
	public void CalcDamagePoint(ref ACT_DAMAGE_TYPE    out_damage_type,
								ref int                out_damage,
								ref int                out_damage_rand,
								ActDamageCalcAtData    calc_at_data,
								ActDamageCalcDfData    calc_df_data)
	{
		float result_at      = 0.0f;			// 切り口の当たりレート
		float result_df_rand = 0.0f;
		out_damage      = 0;
		out_damage_rand = 0;
		out_damage_type = ACT_DAMAGE_TYPE.MISS; // ダメージ種別
		
		ACT_AT_DAMAGE_TYPE 	at_damage_type		= calc_at_data.hit_data.at_damage_type;
		float				hit_damage			= calc_at_data.hit_data.front_damage;
		
		// Hits from the front use front_damage and all other hits use back_damage.
		if (calc_at_data.fb_type == ACT_FB_TYPE.FRONT) {
			hit_damage	= calc_at_data.hit_data.front_damage;
		}
		else {
			hit_damage	= calc_at_data.hit_data.back_damage;
		}
		
		//-----------------------
		// 威力をスキル功果で補正
		//-----------------------
		if (calc_at_data.skill_change_tgt == ACT_SKILL_CHANGE_TGT.DMG &&
			calc_at_data.skill_num_type == ACT_SKILL_NUM_TYPE.PARAM) {
			// A DMG skill of type PARAM scales power by a percentage. For example, 150 makes it
			// 1.5 times.
			hit_damage	*= calc_at_data.skill_effect * 0.01f;
		}

		float at_hit = calc_at_data.param.hit;
		float kb_dodge = calc_df_data.param.dodge;
		
		//-----------------------
		// クリティカル情報
		//-----------------------
		float at_critical = calc_at_data.param.critical * calc_at_data.buff_data.cr_buff;
		
		//-----------------
		// クリティカル補正
		//-----------------
		if (calc_at_data.skill_change_tgt == ACT_SKILL_CHANGE_TGT.CRITICAL_CHANCE &&
			calc_at_data.skill_num_type == ACT_SKILL_NUM_TYPE.SEISUU) {
			// A CRITICAL_CHANCE skill of type SEISUU replaces the critical chance with its value,
			// instead of multiplying it.
			at_critical = calc_at_data.skill_effect;
		}
		
		//--------------------------
		// クリティカルの設定
		//--------------------------
		int chk_crt	= ActDef.ACT_RAND_I() % 100;
		float wk_crt	= 1.0f;
		
		bool crt_flag = false;
		// A roll of 0 to 99 below the critical chance gives 2.5 times damage. Hits of the MY_
		// types are never critical.
		if(calc_at_data.hit_chara_type != ACT_CHARA_TYPE.MY_PLAYER && calc_at_data.hit_chara_type != ACT_CHARA_TYPE.MY_ENEMY &&
		calc_at_data.hit_chara_type != ACT_CHARA_TYPE.MY_ENEMY_BOSS && chk_crt < at_critical)
		{
			wk_crt		= 2.5f;
			crt_flag	= true;
		}
		
		// Base hit chance is 50 plus the difference between hit and dodge. It is kept between 5
		// and 100 for players and between 50 and 100 otherwise.
		float chk_at_hit = at_hit - kb_dodge + 50.0f;

		//----------------------------------
		// 当たり率
		//----------------------------------
		if (calc_at_data.hit_chara_type == ACT_CHARA_TYPE.PLAYER) {
			chk_at_hit = ActDef.Clampf(chk_at_hit, 5, 100);
		}
		else {
			chk_at_hit = ActDef.Clampf(chk_at_hit, 50, 100);
		}
		
		int new_rand_val = ActDef.ACT_RAND_I() % 100; 
		
		at_hit			= 100; // エフェクトとズレない様に
		new_rand_val	= 0;
		
		int rand_val1 = ActDef.ACT_RAND_I() % 100; 
		
		int rand_ration = 0;
		if ((int)m_chara_type == (int)ACT_CHARA_TYPE.PLAYER &&
			m_job == 0) {
			rand_ration = 0;
		}
		
		//---------------------
		// 敵系へのダメージ値補正
		//---------------------
		float enemy_hosei = 1.0f;
		// Killer bonus against the target's family is a percentage. For example, 30 makes
		// enemy_hosei 1.3.
		if (calc_at_data.family != ACT_FAMILY.NONE) {
			enemy_hosei += calc_at_data.slot_data.killer_hosei[
								(int)calc_at_data.family] * 0.01f;
		}
		
		//---------------
		// 身代わり判定・発生
		//---------------
		if (rand_val1 < rand_ration && calc_at_data.hit_data.no_kawarimi == 0) {
			out_damage_type = ACT_DAMAGE_TYPE.KAWARIMI;
		}
		//-----------------
		// ダメージ発生処理
		//-----------------
		else
		if( ( new_rand_val < chk_at_hit )
			|| ( calc_at_data.hit_data.damage_hit == ACT_DAMAGE.FORCE_PHY_DAMAGE )		// ダメージ発生フォース
			|| ( calc_at_data.hit_data.damage_hit == ACT_DAMAGE.FORCE_DAMAGE ) )		// ダメージ発生フォース
		{
			float at_inf_f = 0f;

			float df_inf_f = 0f;
			
			//----------------------
			// 物理攻撃タイプ
			//---------------------- 
			if (at_damage_type == ACT_AT_DAMAGE_TYPE.PHYSICAL) {
				at_inf_f = (calc_at_data.param.physical_at +
							calc_at_data.buff_data.at_buki +
							calc_at_data.buff_data.at_soubi) *
							calc_at_data.buff_data.phy_at_buff *
							enemy_hosei * calc_at_data.bust_rate *
							calc_at_data.buff_data.all_at_buff;
						
				df_inf_f = (calc_df_data.param.physical_df +
							calc_df_data.buff_data.df_tate +
							calc_df_data.buff_data.df_soubi) *
							calc_df_data.buff_data.phy_df_buff *
							calc_df_data.buff_data.all_df_buff;
			}
			//----------------------
			// 魔導攻撃タイプ
			//---------------------- 
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.MAGIC) {
				at_inf_f = (calc_at_data.param.magic_at +
							calc_at_data.buff_data.at_buki +
							calc_at_data.buff_data.at_soubi) *
							calc_at_data.buff_data.mgc_at_buff *
							enemy_hosei * calc_at_data.bust_rate *
							calc_at_data.buff_data.all_at_buff;

				df_inf_f = (calc_df_data.param.magic_df +
							calc_df_data.buff_data.df_tate +
							calc_df_data.buff_data.df_soubi) *
							calc_df_data.buff_data.mgc_df_buff *
							calc_df_data.buff_data.all_df_buff;
			}
			//----------------------
			// 回復攻撃タイプ
			//---------------------- 
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.RECOVERY) {
				// Healing uses magic attack times the heal buff and ignores the target's defense.
				// For example, an attack of 100, hit_damage 1.2 and hp_rcv 10 give 100 * 1.2 * 1.1
				// = 132.
				at_inf_f	= (calc_at_data.param.magic_at +
						calc_at_data.buff_data.at_buki +
						calc_at_data.buff_data.at_soubi) *
						calc_at_data.buff_data.hl_buff *
						calc_at_data.bust_rate;
				
				//--------------------
				// 守備防御は関係なし
				//--------------------
				df_inf_f	= 0;
			}
			//----------------------
			// 状態異常数で威力が増える物理攻撃タイプ
			//---------------------- 
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.S_ATTACK) {
				at_inf_f = (calc_at_data.param.physical_at +
							calc_at_data.buff_data.at_buki +
							calc_at_data.buff_data.at_soubi) *
							calc_at_data.buff_data.phy_at_buff *
							enemy_hosei * calc_at_data.bust_rate *
							calc_at_data.buff_data.all_at_buff;
						
				df_inf_f = (calc_df_data.param.physical_df +
							calc_df_data.buff_data.df_tate +
							calc_df_data.buff_data.df_soubi) *
							calc_df_data.buff_data.phy_df_buff *
							calc_df_data.buff_data.all_df_buff;
			}
			else if (at_damage_type != ACT_AT_DAMAGE_TYPE.S_RECOVERY &&
					 at_damage_type != ACT_AT_DAMAGE_TYPE.PER)
			{
				ActDef.DEBUG_BREAK();
			}
			//-------------
			// 回復
			//-------------
			if (at_damage_type == ACT_AT_DAMAGE_TYPE.RECOVERY) {
				// With df_inf_f at 0 the defense term drops out, leaving at_inf_f * hit_damage *
				// (1 + hp_rcv/100).
				float attb_hosei	= 1.0f + calc_at_data.hp_rcv * 0.01f;
				result_at	= at_inf_f *(1.0f - df_inf_f*0.9f/at_inf_f)
								* hit_damage * attb_hosei;
				result_df_rand	= (result_at * 0.1f);
				out_damage_type	= ACT_DAMAGE_TYPE.NORMAL;
			}
			//------------------
			// スタイルゲージ回復
			//------------------
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.S_RECOVERY)
			{
				result_at       = hit_damage;
				// Spread of 10% of the value minus a random 0 to 20%. stc_ran is kept at 1 or
				// more, because a modulo by 0 would throw.
				int stc_ran		= (int)( hit_damage * 0.2f );
				if( stc_ran <= 0 )
				{
					stc_ran	= 1;
				}
				
				result_df_rand	= (hit_damage * 0.1f)
										 - (ActDef.ACT_RAND_I() % stc_ran );
				out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
			}
			//-------------------
			// PER
			//-------------------
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.PER)
			{
				// Percentage of the target's HP. For example, HP 1000 and hit_damage 10 give 100.
				result_at       = calc_df_data.param.hp * hit_damage * 0.01f;
				result_df_rand  = 0;
				out_damage_type = ACT_DAMAGE_TYPE.NORMAL;

	        }
			//-------------
			// 武器・防具・防御効果を反映した後のダメージ
			//-------------
			else
			{
				// When defense is greater than attack, damage is 5% of attack times power and
				// critical. For example, an attack of 40 against a defense of 80 at power 1 gives
				// 2.
				if( at_inf_f < df_inf_f )
				{
					result_at	 = at_inf_f * hit_damage * wk_crt * 0.05f;
					if (result_at < 0) {
						result_at = 1;
					}
					
					int val		 = (int)(at_inf_f * hit_damage * wk_crt*0.05f*0.2f);
					
					if (val <= 0) {
						val	= 1;
					}
					result_df_rand	 = ( at_inf_f * hit_damage * 0.05f ) * 0.1f - 
						(ActDef.ACT_RAND_I() % val);
					out_damage_type	= ACT_DAMAGE_TYPE.NORMAL;
				}
				else
				{
					if (at_inf_f > 0) {
						// Otherwise damage is attack minus 90% of defense, times power and
						// critical. For example, 100 against 50 at power 1 gives 55. The spread is
						// then 10% of that minus a random 0 to 19, here 5.5 minus 0 to 10.
						result_at	 = at_inf_f * (1.0f - df_inf_f*0.9f/at_inf_f)
										* hit_damage * wk_crt;
						
						int val		 = (int)(result_at * 0.2f);
						if (val <= 0) {
							val	= 1;
						}
						result_df_rand	 = (result_at * 0.1f - 
							(ActDef.ACT_RAND_I() % val));
					}
						out_damage_type	= ACT_DAMAGE_TYPE.NORMAL;
				}
				
				if (at_damage_type == ACT_AT_DAMAGE_TYPE.S_ATTACK) {
					int count = GetStatusIconTypeCount();
					// S_ATTACK grows with the number of different status icons on this character.
					// For example, two active icon types give 3 times the damage.
					result_at *= count + 1;
				}
				
				//-------------------------
				// クリティカルフラグを設定
				//-------------------------
				if (crt_flag && result_at != 0) {
					out_damage_type = ACT_DAMAGE_TYPE.CRITICAL;
				}
			}
			
			//------------------
			// 対毒バリア係数処理
			//------------------
			float dmg_dwn_rate = 0;
			// Only hits of the MY_ types are cut by poison or burn resistance. Poison is checked
			// first, so a hit carrying both uses the poison durability.
			if (calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_PLAYER ||
				calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_ENEMY ||
				calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS) {
				if (calc_at_data.hit_data.status1 == ACT_ST_PARAM.POISON ||
					calc_at_data.hit_data.status2 == ACT_ST_PARAM.POISON) {
					dmg_dwn_rate = calc_df_data.slot_data.st_param.durability[
							(int)ACT_ST_PARAM.POISON];
				}
				else if (calc_at_data.hit_data.status1 == ACT_ST_PARAM.BURN ||
					calc_at_data.hit_data.status2 == ACT_ST_PARAM.BURN) {
					dmg_dwn_rate = calc_df_data.slot_data.st_param.durability[
							(int)ACT_ST_PARAM.BURN];
				}
			}
			
			// For example, a durability of 40 leaves 60% of both the damage and its spread.
			float bari_rate = (100.0f - dmg_dwn_rate) / 100.0f;
			result_at       = (float)( result_at * bari_rate );
			result_df_rand  = (float)( result_df_rand * bari_rate );
		}
		
		
		int at_attri_val = 0;
		if (calc_at_data.hit_data.attri != ACT_ATTRIBUTE.NONE) {
			
			// The hit has an attribute: the bonus is damage times the sum of the attacker's
			// attribute value times the attribute buff, the target's weakness and the hit's own
			// value, all divided by 200. For example, damage 100 with 20 + 30 + 50 gives 50. A
			// positive weakness turns NORMAL into WEEK and CRITICAL into WEEK_CRITICAL.
			int attri_plus = (int)(calc_at_data.hit_data.attri_val *
							  calc_at_data.buff_data.attri_buff);
			
			at_attri_val = (int)(
											result_at *
											(calc_at_data.slot_data.attribute.add_val[
												(int)calc_at_data.hit_data.attri] *
												 calc_at_data.buff_data.attri_buff +
											 calc_df_data.slot_data.attribute.week_val[
												(int)calc_at_data.hit_data.attri]
											 + attri_plus
											 ) / 200);
                    
            if (calc_df_data.slot_data.attribute.week_val[
				(int)calc_at_data.hit_data.attri] > 0) {
            	if (out_damage_type == ACT_DAMAGE_TYPE.CRITICAL) {
            		out_damage_type = ACT_DAMAGE_TYPE.WEEK_CRITICAL;
            	}
            	else if (out_damage_type == ACT_DAMAGE_TYPE.NORMAL) {
            		out_damage_type = ACT_DAMAGE_TYPE.WEEK;
            	}
            }
		}
		else {
			bool add_val_flag = false;
			int add_val_max_idx = -1;
			int add_val_max = 0;
			
			// The hit has no attribute: if the attacker's gear adds to any attribute, the bonus is
			// worked out for every attribute, and the largest one is used.
			for (int i = 0;i < (int)ACT_ATTRIBUTE.NUM;i++) {
				if (calc_at_data.slot_data.attribute.add_val[i] > 0) {
					add_val_flag = true;
					if (add_val_max_idx == -1 ||
						add_val_max < calc_at_data.slot_data.attribute.add_val[
						(int)i] * calc_at_data.buff_data.attri_buff) {
						add_val_max_idx = i;
						add_val_max = (int)(
								calc_at_data.slot_data.attribute.add_val[
								(int)i] * calc_at_data.buff_data.attri_buff);
					}
				}
			}
			
			if (add_val_flag) {
				
				int[] work_val = new int[(int)ACT_ATTRIBUTE.NUM];
					
				for (int i = 0; i < (int)ACT_ATTRIBUTE.NUM; i++) {
					work_val[i] = (int)(result_at * (calc_at_data.slot_data.
									attribute.add_val[i] * 
									calc_at_data.buff_data.attri_buff +
									calc_df_data.slot_data.attribute.week_val[
													i]) / 200);
				}
                       
				at_attri_val = work_val[0];
				bool same_flag = true;
				int max_val_idx = -1;
				int max_val = 0;
                // 増幅タイプか
				for (int i = 0; i < (int)ACT_ATTRIBUTE.NUM; i++) {
					if (max_val_idx == -1 || max_val < work_val[i]) {
						max_val_idx = i;
						max_val = work_val[i];
					}
						
					if (at_attri_val != work_val[i]) {
						same_flag = false;
					}
				}
				
				if (same_flag) {
					at_attri_val = max_val;
				}
				else {
					at_attri_val = max_val;
				}
				
				// The weakness upgrade checks the attribute that gave the largest bonus. For ties
				// it is the first of them, since the comparison is strict.
				if (calc_df_data.slot_data.attribute.week_val[max_val_idx] > 0) {
					// クリティカルフラグ
					if (out_damage_type == ACT_DAMAGE_TYPE.CRITICAL) {
						out_damage_type = ACT_DAMAGE_TYPE.WEEK_CRITICAL;
					}
					else if (out_damage_type == ACT_DAMAGE_TYPE.NORMAL) {
						out_damage_type = ACT_DAMAGE_TYPE.WEEK;
					}
				}
			}
		}

		//----------------------------------
		// オート回復攻撃の補正
		//----------------------------------
		if((calc_at_data.hit_chara_type == ACT_CHARA_TYPE.PLAYER ||
			calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_PLAYER))
		{
			// For player hits with these hit ids the damage is replaced by the negative of
			// hp_auto, and the spread is removed.
			if( calc_at_data.hit_id == 426 ||
				calc_at_data.hit_id == 451 ||
				calc_at_data.hit_id == 452 ||
				calc_at_data.hit_id == 453 ||
				calc_at_data.hit_id == 454 ||
				calc_at_data.hit_id == 455 )
			{
				result_at				= -calc_at_data.hp_auto;
				result_df_rand			= 0.0f;
			}
		}
						
		//------------------
		// さらにランダム補正
		//------------------
		at_attri_val = (int)(at_attri_val * (0.9f + ActDef.ACT_RAND_I() % 20 * 0.01f));
		result_at += at_attri_val;
		
		// The limit applies to damage plus spread together. Going over it sets the damage to ±9999
		// and the spread to 0.
		if (result_at + result_df_rand > 9999) {
			result_at = 9999;
			result_df_rand = 0;
		}
		else if (result_at + result_df_rand < -9999) {
			result_at = -9999;
			result_df_rand = 0;
		}
		
		out_damage      = ( int )result_at;
		out_damage_rand = ( int )result_df_rand;
	}
    
    /// <summary>
    /// Copies the rates that ExecStatus built into the buff record that the damage and status math
    /// read. The gear fields are set to 0 here. The ENC_ and ARMOR rates are cut to int, so
    /// fractional chances are lost.
    /// </summary>
    public void SetBuff()
	{
		m_buff.at_buki = 0;
		m_buff.at_soubi = 0;
		m_buff.df_tate = 0;
		m_buff.df_soubi = 0;
		m_buff.phy_at_buff = m_st_change_rate[
						(int)ACT_ST_SPECIAL.PHY_AT_CHANGE];
		m_buff.phy_df_buff = m_st_change_rate[
						(int)ACT_ST_SPECIAL.PHY_DF_CHANGE];
		m_buff.mgc_at_buff = m_st_change_rate[
						(int)ACT_ST_SPECIAL.MGC_AT_CHANGE];
		m_buff.mgc_df_buff = m_st_change_rate[
						(int)ACT_ST_SPECIAL.MGC_DF_CHANGE];
		m_buff.cr_buff = m_st_change_rate[
						(int)ACT_ST_SPECIAL.CRITICAL_CHANGE];
		m_buff.hl_buff = m_st_change_rate[
						(int)ACT_ST_SPECIAL.KAIHUKU_CHANGE];
		m_buff.sp_speed = m_st_change_rate[
						(int)ACT_ST_SPECIAL.SP_SPEED];
		m_buff.sp_keigen = m_st_change_rate[
						(int)ACT_ST_SPECIAL.SP_KEIGEN];
		m_buff.all_at_buff	= m_st_change_rate[
						(int)ACT_ST_SPECIAL.ALL_AT_CHANGE];
		m_buff.all_df_buff	= m_st_change_rate[
						(int)ACT_ST_SPECIAL.ALL_DF_CHANGE];
		m_buff.attri_buff	= m_st_change_rate[
						(int)ACT_ST_SPECIAL.ATTRI_CHANGE];
		
		//---------------------
		// 状態異常付加率
		//---------------------
		m_buff.enc_poison = (int)m_st_change_rate[
						(int)ACT_ST_SPECIAL.ENC_POISON];
		m_buff.enc_paralysis = (int)m_st_change_rate[
						(int)ACT_ST_SPECIAL.ENC_PARALYSIS];
		m_buff.enc_sleep = (int)m_st_change_rate[
						(int)ACT_ST_SPECIAL.ENC_SLEEP];
		m_buff.enc_freeze = (int)m_st_change_rate[
						(int)ACT_ST_SPECIAL.ENC_FREEZE];
		m_buff.enc_stun = (int)m_st_change_rate[
						(int)ACT_ST_SPECIAL.ENC_STUN];
		m_buff.enc_burn = (int)m_st_change_rate[
						(int)ACT_ST_SPECIAL.ENC_BURN];
		
		//---------------------
		// ARMOR
		//---------------------
		m_buff.armor_buff = (int)m_st_change_rate[
						(int)ACT_ST_SPECIAL.ARMOR_CHANGE];
	}
		
	//-------------------
	// 状態異常アイコン計数
	//-------------------
    public int GetStatusIconTypeCount()
    {
        int count = 0;
        for (int i = 0;i < (int)ACT_ST_ICON_TYPE.NUM;i++) {
        	int r = GetStatusIconCount((ACT_ST_ICON_TYPE)i);
        	if (r > 0) {
        		count++;
        	}
        }

        return count;
    }

	/// <summary>
	/// Counts the status slots whose table entry has this icon type. Slots whose lookup gives null
	/// are not counted.
	/// </summary>
	public int GetStatusIconCount(ACT_ST_ICON_TYPE icon_type)
	{
        int count = 0;
        for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++) {
            ActStatusChangeData data =
				ActLoadData.GetActStatusChangeData(m_status_change[i].id);
			if (data != null && data.type == icon_type) {
				count++;
			}
        }

        return count;
	}

	/// <summary>
	/// Picks the attack table from the owner type: STAGE and MY_ENEMY use the enemy table,
	/// MY_ENEMY_BOSS the boss table and MY_PLAYER the player table. Any other type hits the debug
	/// break and falls back to the enemy table.
	/// </summary>
	public static ActAttackData GetActAttackData(ACT_CHARA_TYPE owner_type,
												 int at_id)
    {
		if (owner_type == ACT_CHARA_TYPE.ENEMY ||
			owner_type == ACT_CHARA_TYPE.STAGE ||
			owner_type == ACT_CHARA_TYPE.MY_ENEMY) {
			return ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
		}
		else if (owner_type == ACT_CHARA_TYPE.ENEMY_BOSS ||
			owner_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS) {
			return ActLoadData.GetActAttackEnemyBossData((ACT_ATTACK_ENB)at_id);
		}
		else if (owner_type == ACT_CHARA_TYPE.PLAYER ||
			owner_type == ACT_CHARA_TYPE.MY_PLAYER) {
			return ActLoadData.GetActAttackPlayerData((ACT_ATTACK_PL)at_id);
		}
		
		ActDef.DEBUG_BREAK();
		
		return ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
    }
    
    /// <summary>
    /// Same mapping as GetActAttackData, but for hit data tables.
    /// </summary>
    public static ActAttackHitData GetActAttackHitData(
    					ACT_CHARA_TYPE owner_type, int at_hit_id)
    {
		if (owner_type == ACT_CHARA_TYPE.ENEMY ||
			owner_type == ACT_CHARA_TYPE.STAGE ||
			owner_type == ACT_CHARA_TYPE.MY_ENEMY) {
			return ActLoadData.GetActAttackEnemyHitData(
										(ACT_ATTACK_EN_HIT)at_hit_id);
		}
		else if (owner_type == ACT_CHARA_TYPE.ENEMY_BOSS ||
			owner_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS) {
			return ActLoadData.GetActAttackEnemyBossHitData(
										(ACT_ATTACK_ENB_HIT)at_hit_id);
		}
		else if (owner_type == ACT_CHARA_TYPE.PLAYER ||
			owner_type == ACT_CHARA_TYPE.MY_PLAYER) {
			return ActLoadData.GetActAttackPlayerHitData(
										(ACT_ATTACK_PL_HIT)at_hit_id);
		}
		
		ActDef.DEBUG_BREAK();
		
		return ActLoadData.GetActAttackEnemyHitData(
									(ACT_ATTACK_EN_HIT)at_hit_id);
    }

    /// <summary>
    /// Records that a hit from this attacker landed, in the same record IsDamage reads. A new
    /// unique id starts its count at 1; the same id adds one more. The wait timer is set from
    /// hit_gap, counted at 60 per second. For example, a hit_gap of 6 blocks the next hit for 0.1
    /// seconds, until ExecTimer brings it down to 0.
    /// </summary>
    public void SetDamageUniq(ActAttackData at_data,
    						  ActAttackHitData hit_data,
				    		  ACT_CHARA_TYPE damage_chara_type,
				    		  int damage_chara_idx,
				    		  int attack_uniq)
    {
		ActDamageData damage = null;
		switch (damage_chara_type)
		{
		
		case ACT_CHARA_TYPE.PLAYER:
			damage = m_damage_pl[damage_chara_idx];
			break;
			
		case ACT_CHARA_TYPE.ENEMY:
			damage = m_damage_en[damage_chara_idx];
			break;
			
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			damage = m_damage_enb[damage_chara_idx];
			break;
			
		case ACT_CHARA_TYPE.STAGE:
			damage = m_damage_stg[damage_chara_idx];
			break;
			
		case ACT_CHARA_TYPE.MY_PLAYER:
			damage = m_damage_my;
			break;

		case ACT_CHARA_TYPE.MY_ENEMY:
			damage = m_damage_my;
			break;
			
		case ACT_CHARA_TYPE.MY_ENEMY_BOSS:
			damage = m_damage_my;
			break;
		}

		if (damage != null) {
			if (damage.attack_unique != attack_uniq)
			{
				damage.attack_unique = attack_uniq;
				damage.multi_count = 1;
			}
			else {
				damage.multi_count++;
			}
			
			damage.wait_timer = at_data.hit_gap/60.0f;
		}
    }

    //==========================================
    // スロット用インターフェイス
    //==========================================
	public float AddSelfCureProb()
	{
		// Slot ability values are percentages. The self-cure and sabotage getters return them
		// unchanged, while the bust-rate getters divide by 100.
		return m_slot_data.ability[(int)ACT_ABILITY.SELF_CURE];
	}
	
	public float GetEnagySaveRate()
	{
		// For example, an ENAGY_SAVE value of 20 gives 0.8.
		return 1.0f - m_slot_data.ability[
						(int)ACT_ABILITY.ENAGY_SAVE] * 0.01f;
	}
	
	public float AddBaseBustRate()
	{
		return m_slot_data.ability[
						(int)ACT_ABILITY.BASE_BUST_RATE] * 0.01f;
	}
	
	public float AddExtraBustRate()
	{
		return m_slot_data.ability[
						(int)ACT_ABILITY.EXTRA_BUST_RATE] * 0.01f;
	}
	
	public float AddPassiveBustRate()
	{
		return m_slot_data.ability[
						(int)ACT_ABILITY.PASSIVE_BUST_RATE] * 0.01f;
	}
	
	public float AddSabotageProb()
	{
		return m_slot_data.ability[
						(int)ACT_ABILITY.SABOTAGE_PROB];
	}
	
	/// <summary>
	/// The gap is worked out as in CalcKakudoGap. Within ±90 degrees the result is BACK, and
	/// anything else is FRONT. For example, a yaw of 0 and a knockback angle of 30 give -30, which
	/// is BACK.
	/// </summary>
	public ACT_FB_TYPE GetFrontBackType(float my_rot_y, float hukitobi_rot_y)
    {
        float chk_angle = CalcKakudoGap(my_rot_y, hukitobi_rot_y);
        
        if (chk_angle < 90 && chk_angle > -90) {
        	return ACT_FB_TYPE.BACK;
        }
        
        return ACT_FB_TYPE.FRONT;
    }

    /// <summary>
    /// Raises the counter before returning it, so the first id after a reset is 1.
    /// </summary>
    public int SetAttackUniqInc()
    {
    	m_attack_uniq++;
    	
    	return m_attack_uniq;
    }

    /// <summary>
    /// Counts down, once a frame, each attacker's wait before its next hit counts (IsDamage) and the
    /// time left of each status change; a status whose time runs out ends.
    /// </summary>
    public void ExecTimer()
    {
		// m_damage_my is wrapped in a one-element array so a single loop covers every record.
		// Timers go on falling below 0, which IsDamage reads as ready.
		ActDamageData[][] damage_list = { m_damage_pl, m_damage_en, m_damage_enb, m_damage_stg, new ActDamageData[] { m_damage_my } };
		foreach (ActDamageData[] list in damage_list) {
			foreach (ActDamageData damage in list) {
				damage.wait_timer -= Time.deltaTime;
			}
		}
		for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++) {
			ActStatusPlayData sc = m_status_change[i];
			// Statuses whose time is 0 or less are not counted down here, so they stay until
			// something else ends them.
			if (sc.id != ACT_STATUS_CHANGE.NONE && sc.time > 0.0f) {
				sc.time -= Time.deltaTime;
				if (sc.time <= 0.0f) {
					EndStatusChange(i);
				}
			}
		}
    }

    //================================
    //  イベントインターフェイス
    //================================
	public virtual void Event_SET_POS(ActEventBase ev_base, ActEvent_SET_POS data)
	{
		m_move_speed = Vector3.zero;
		m_model.m_pos = new Vector3(data.pos.x, data.pos.y, data.pos.z);
		m_model.m_mdl.transform.position = m_model.m_pos;
		
		m_model.m_rot_y = data.rot_y;
		
		m_hosei_pos = m_model.m_pos;
		
		m_tgt_rot_y = data.rot_y;
		m_rot_y = data.rot_y;
	}

	/// <summary>
	/// Freezes motion on this character and, for PLAYER, ENEMY and ENEMY_BOSS victims, on the
	/// victim too, using the global character arrays. Other types set only this character's stop
	/// time.
	/// </summary>
	public void SetHitStop(float stop_time,
						   ACT_CHARA_TYPE damage_chara_type,
						   int damage_chara_idx)
	{
		m_mot_stop_time = stop_time;
		
		switch (damage_chara_type)
		{
		
		case ACT_CHARA_TYPE.PLAYER:
			ActMain.m_player[damage_chara_idx].m_mot_stop_time = stop_time;
			break;
			
		case ACT_CHARA_TYPE.ENEMY:
			ActMain.m_enemy[damage_chara_idx].m_mot_stop_time = stop_time;
			break;
			
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			ActMain.m_boss[damage_chara_idx].m_mot_stop_time = stop_time;
			break;
		}
	}

	/// <summary>
	/// Converts a status param to the matching boss chance id. NONE gives NONE; an unknown value
	/// hits the debug break and also gives NONE.
	/// </summary>
	public ACT_CHANCE_BOSS_ID ChangeStatus2ChanceId(ACT_ST_PARAM st_param)
	{
		ACT_CHANCE_BOSS_ID result = ACT_CHANCE_BOSS_ID.NONE;
		
		switch (st_param) {
		case ACT_ST_PARAM.NONE:
			break;
		case ACT_ST_PARAM.STAGGER:
			result = ACT_CHANCE_BOSS_ID.STAGGER;
			break;
		case ACT_ST_PARAM.POISON:
			result = ACT_CHANCE_BOSS_ID.POISON;
			break;
		case ACT_ST_PARAM.FLINCH:
			result = ACT_CHANCE_BOSS_ID.FLINCH;
			break;
		case ACT_ST_PARAM.PARALYSIS:
			result = ACT_CHANCE_BOSS_ID.PARALYSIS;
			break;
		case ACT_ST_PARAM.FREEZE:
			result = ACT_CHANCE_BOSS_ID.FREEZE;
			break;
		case ACT_ST_PARAM.STUN:
			result = ACT_CHANCE_BOSS_ID.STUN;
			break;
		case ACT_ST_PARAM.SLEEP:
			result = ACT_CHANCE_BOSS_ID.SLEEP;
			break;
		case ACT_ST_PARAM.BURN:
			result = ACT_CHANCE_BOSS_ID.BURN;
			break;
		case ACT_ST_PARAM.KB:
			result = ACT_CHANCE_BOSS_ID.KB;
			break;
		case ACT_ST_PARAM.CURSE:
			result = ACT_CHANCE_BOSS_ID.CURSE;
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Converts an attribute to the matching boss chance id in the same way.
	/// </summary>
	public ACT_CHANCE_BOSS_ID ChangeAttribute2ChanceId(ACT_ATTRIBUTE attri)
	{
		ACT_CHANCE_BOSS_ID result = ACT_CHANCE_BOSS_ID.NONE;
		
		switch (attri) {
		
		case ACT_ATTRIBUTE.NONE:
			break;
		case ACT_ATTRIBUTE.FIRE:
			result = ACT_CHANCE_BOSS_ID.FIRE;
			break;
		case ACT_ATTRIBUTE.WATER:
			result = ACT_CHANCE_BOSS_ID.WATER;
			break;
		case ACT_ATTRIBUTE.WIND:
			result = ACT_CHANCE_BOSS_ID.WIND;
			break;
		case ACT_ATTRIBUTE.THUNDER:
			result = ACT_CHANCE_BOSS_ID.THUNDER;
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
		
		return result;
	}
	
	//--------------------
	// スキルの状態異常攻撃
	//--------------------
	public float CalcSkillChangeStParamRate(ACT_ST_PARAM st_param,
					ACT_SKILL_CHANGE_TGT skill_change_tgt,
				 	ACT_SKILL_NUM_TYPE skill_num_type, int skill_effect)
	{
		float result = 1.0f;
		
		if (skill_num_type == ACT_SKILL_NUM_TYPE.PARAM) {
			switch (skill_change_tgt) {
			
			case ACT_SKILL_CHANGE_TGT.STAGGER:
				if (st_param == ACT_ST_PARAM.STAGGER) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.POISON:
				if (st_param == ACT_ST_PARAM.POISON) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.FLINCH:
				if (st_param == ACT_ST_PARAM.FLINCH) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.PARALYSIS:
				if (st_param == ACT_ST_PARAM.PARALYSIS) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.FREEZE:
				if (st_param == ACT_ST_PARAM.FREEZE) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.STUN:
				if (st_param == ACT_ST_PARAM.STUN) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.SLEEP:
				if (st_param == ACT_ST_PARAM.SLEEP) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.BURN:
				if (st_param == ACT_ST_PARAM.BURN) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.KB:
				if (st_param == ACT_ST_PARAM.KB) {
					result = skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.CURSE:
				if (st_param == ACT_ST_PARAM.CURSE) {
					result = skill_effect * 0.01f;
				}
				break;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Total strength with which a hit applies st_param. It adds up the attacker's slot attack
	/// value for that param, the matching status values on the hit, and the attacker's ENC_ buff
	/// for that param. A player hitting a player adds neither the slot value nor the buff. STAGE
	/// and MY_ attackers contribute only the hit's values.
	/// </summary>
	public static int CalcAttackStParamVal(
			ACT_CHARA_TYPE my_chara_type, ACT_ST_PARAM st_param,
			ACT_CHARA_TYPE atk_chara_type, int atk_chara_idx,
			ActAttackHitData hit_data)
	{
		int result = 0;
		
		CActCharaBase atk_chara = null;
		switch (atk_chara_type) {
		case ACT_CHARA_TYPE.PLAYER:
			if (my_chara_type != ACT_CHARA_TYPE.PLAYER) {
				result += ActMain.m_player[
							atk_chara_idx].m_slot_data.st_param.attack[
							(int)st_param];
				atk_chara = ActMain.m_player[atk_chara_idx];
			}
			break;
		case ACT_CHARA_TYPE.ENEMY:
			atk_chara = ActMain.m_enemy[atk_chara_idx];
			result += ActMain.m_enemy[
							atk_chara_idx].m_slot_data.st_param.attack[
							(int)st_param];
			break;
			
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			atk_chara = ActMain.m_boss[atk_chara_idx];
			result += ActMain.m_boss[
							atk_chara_idx].m_slot_data.st_param.attack[
							(int)st_param];
			break;
		}
		
		// Both status slots are checked, so a hit listing the same param twice counts both values.
		if (hit_data.status1 == st_param) {
			result += hit_data.status_val1;
		}
		if (hit_data.status2 == st_param) {
			result += hit_data.status_val2;
		}
		
		//---------------------
		// 付加確率バフ効果
		//---------------------
		if (atk_chara != null) {
			switch (st_param) {
			case ACT_ST_PARAM.POISON:
				result += atk_chara.m_buff.enc_poison;
				break;
			case ACT_ST_PARAM.PARALYSIS:
				result += atk_chara.m_buff.enc_paralysis;
				break;
			case ACT_ST_PARAM.FREEZE:
				result += atk_chara.m_buff.enc_freeze;
				break;
			case ACT_ST_PARAM.STUN:
				result += atk_chara.m_buff.enc_stun;
				break;
			case ACT_ST_PARAM.SLEEP:
				result += atk_chara.m_buff.enc_sleep;
				break;
			case ACT_ST_PARAM.BURN:
				result += atk_chara.m_buff.enc_burn;
				break;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// マテリアルを選択（ボスパーツチェンジ用）
	/// </summary>
	/// <param name="_renderer">Renderer</param>
	/// <param name="_index_materials"></param>
	public static void SelectMaterial(ref Renderer _renderer, int _index_materials)
	{
		// マテリアル数取得
		int num_materials	= _renderer.materials.Length;
		if( num_materials <= 1 || _index_materials >= num_materials )	return;
		// 選択マテリアル取得
		Material	materialSelected	= new Material(_renderer.materials[_index_materials]);
		// マテリアルを削除
		for(int index = num_materials -1; 0 <= index; --index)
		{
			GameObject.Destroy( _renderer.materials[index] );
		}
		// 選択された1つのマテリアルのみを持つ配列を作成
		Material[]	materials	= _renderer.materials;
		System.Array.Resize<Material>( ref materials, 1 );
		materials[0]	= materialSelected;
		// マテリアルを再設定
		_renderer.materials	= materials;
		
	}

	/// <summary>
	/// リストに重複しないように要素を追加
	/// </summary>
	/// <param name="_list_motion">リスト本体</param>
	/// <param name="_enum_motion_state">要素</param>
	public static void	AddActMotionStateList<_ACT_MOTION_STATE>(ref List<_ACT_MOTION_STATE> _list_motion, _ACT_MOTION_STATE _enum_motion_state)
	{
		// Only non-negative enum values are added, and each at most once.
		int		intMotionState	= System.Convert.ToInt32( _enum_motion_state );
		if( 0 <= intMotionState && !_list_motion.Contains(_enum_motion_state) )
		{
			_list_motion.Add( _enum_motion_state );
		}
	}

	/// <summary>
	/// Dictionaryに各要素を加算
	/// </summary>
	/// <param name="_dic_base">本体</param>
	/// <param name="_enum_candidate">加算したいKeyの候補</param>
	/// <param name="_num_size">加算したい値</param>
	/// <returns>true:加算したいKeyが本体に無かった場合</returns>
	public static bool	AddCountDictionary<_KEY_ENUM>(ref Dictionary<_KEY_ENUM, int> _dic_base, _KEY_ENUM _enum_candidate, int _num_size)
	{
		// Adds the value onto an existing key. A new key is inserted with the value, and only then
		// does the method return true.
		if( _dic_base.ContainsKey( _enum_candidate ) )
		{
			_dic_base[_enum_candidate]	+= _num_size;
		}
		else
		{
			_dic_base.Add( _enum_candidate, _num_size );
			return true;
		}
		return false;
	}
	
	///
	/// CountのDictionary同士を比較して、最大値を_dic_baseにセット
	/// _dic_baseに無いものは追加される
	///
	public static void	ComparisonCountDictionary<_KEY_ENUM>(ref Dictionary<_KEY_ENUM, int> _dic_base, ref Dictionary<_KEY_ENUM, int> _dic_candidate)
	{
		// For every key in the candidate, the base keeps the larger of the two counts, or takes
		// the candidate's count if it lacks that key.
		foreach( KeyValuePair<_KEY_ENUM, int> keyValuePair in _dic_candidate )
		{
			if( _dic_base.ContainsKey( keyValuePair.Key ) )
			{
				if( _dic_base[keyValuePair.Key] < keyValuePair.Value )
				{
					_dic_base[keyValuePair.Key]	= keyValuePair.Value;
				}
			}
			else
			{
				_dic_base.Add( keyValuePair.Key, keyValuePair.Value );
			}
		}
	}
}
