/*
 * Part of ActMain with per-frame gameplay helpers and debug tools, working on the static character
 * tables m_player (4 slots), m_enemy (30) and m_boss (5) and on the local player's slot
 * ActDef.m_self_id. Floor-trap damage, skill-set switching and debug door opening share one
 * pattern. Each builds an ActEventBase header, allocates an unmanaged buffer sized from
 * CActEventMgr.s_act_event_size_tbl and copies the payload struct into it with
 * Marshal.StructureToPtr. It then pushes header and buffer through CActEventMgr.PushEvent, frees
 * the buffer and applies the same header and payload to the local character directly. Other
 * members move a fallen player back to its placement point, test for a wiped party, steer the BGM
 * listener and fade-in volume, and handle debug keys, on-screen debug text and collision spheres.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public partial class ActMain : MonoBehaviour
{
	/*=====================================================================================*/
	/*!
		@brief   ステージ踏渦計算
		流れは地流
		呪毒貫通しない
		※操作者本人のみ実行（結果を全員に同期するため）
		@param	player	:プレイヤーポインタ
		@param	send_player_id	:イベント送り主
		@param	yuka_type	:床あたり判定タイプ
	 */
	/*=====================================================================================*/
	static public void ColliStageWana( CActPlayer player, int send_player_id, ACT_YUKA_TYPE yuka_type, ACT_ATTACK_EN at_id )
	{
		// Each floor type keeps its own accumulated time, so contact with two trap types is timed
		// separately for each.
		player.m_damage_yuka_time[ (int)yuka_type ] += Time.deltaTime;
		// Damage fires only once the accumulated time exceeds DAMAGE_YUKA_TIME; with a limit of
		// 0.5 s and 60 frames per second, about 31 frames of contact pass between hits.
		if( player.m_damage_yuka_time[ (int)yuka_type ] > ActDef.DAMAGE_YUKA_TIME )
		{
			// The timer is set to zero rather than reduced by the limit, so time beyond the limit
			// is dropped and the next hit waits a full period.
			player.m_damage_yuka_time[ (int)yuka_type ] = 0.0f;
			// The timer has already been reset, so when isValidBadStatus is false no event is sent
			// and the next check again waits a full period.
			if( player.isValidBadStatus == true )
			{
				// The stage's attack counter is bumped before it is copied into attack_uniq, so
				// each floor hit carries a new attack number.
				m_stage.m_attack_uniq++;
				// The attack entry for at_id supplies the hit id; only its first hit entry is
				// used.
				ActAttackData		attack_data = ActLoadData.GetActAttackEnemyData( at_id );
				
				ActEventBase	ev = new ActEventBase();
				ev.id = ACT_EVENT.DAMAGE;
				ev.flag = ACT_EVENT_FLAG.SEND;
				ev.send_player_id = send_player_id;
				ev.unique_id = 10;
				// The buffer size comes from the per-event size table, so the DAMAGE entry must be
				// at least the marshalled size of ActEvent_DAMAGE for StructureToPtr to stay
				// inside it.
				int size = CActEventMgr.s_act_event_size_tbl[ (int)ev.id ];
				IntPtr ptr = Marshal.AllocHGlobal( size );
				
				// The chara_* fields name the player being hit; the damage_chara_* fields name the
				// stage (index 0) as the source, and the hit parameters and status values below
				// are looked up by that source pair.
				ActEvent_DAMAGE		at = new ActEvent_DAMAGE();
				at.chara_type = ACT_CHARA_TYPE.PLAYER;
				at.chara_idx = player.m_index;
				at.damage_chara_type = ACT_CHARA_TYPE.STAGE;
				at.damage_chara_idx = 0;
				at.attack_uniq = m_stage.m_attack_uniq;
				at.attack_char_id = (short)at_id;
				at.attack_hit_id = attack_data.hit[0];
				// No knockback direction is given and force_zero stays false for floor hits.
				at.hukitobi_rot_y = 0.0f;
				at.force_zero = false;
				
				// Both damage fields are zero, so the status parameters computed below are the
				// only nonzero effect values filled in here.
				at.damage_type = ACT_DAMAGE_TYPE.NORMAL;
				at.damage = 0;
				at.damage_rand = 0;
				at.s_armor = false;
				
				// Hit parameters of the stage source for this hit id; every status calculation
				// below reads them.
				ActAttackHitData ahp = CActCharaBase.GetActAttackHitData( at.damage_chara_type, at.attack_hit_id );	// キャラのHITパラメータ

				// Floor hits are never treated as just-timed, so every CalcStParam call gets false
				// here along with s_armor false.
				bool	is_just = false;

				// ステータス異常計算
				at.st_param_stagger = player.CalcStParam( ACT_ST_PARAM.STAGGER, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.STAGGER, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				// Each status row works the same way: CalcAttackStParamVal gives the raw value for
				// the stage source and ahp, and the player's CalcStParam turns it into the value
				// stored in the event.
				at.st_param_poison = player.CalcStParam( ACT_ST_PARAM.POISON, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.POISON, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_flinch = player.CalcStParam( ACT_ST_PARAM.FLINCH, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.FLINCH, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_paralysis = player.CalcStParam( ACT_ST_PARAM.PARALYSIS, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.PARALYSIS, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_freeze = player.CalcStParam( ACT_ST_PARAM.FREEZE, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.FREEZE, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_stun = player.CalcStParam( ACT_ST_PARAM.STUN, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.STUN, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_sleep = player.CalcStParam( ACT_ST_PARAM.SLEEP, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.SLEEP, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_burn = player.CalcStParam( ACT_ST_PARAM.BURN, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.BURN, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_kb = player.CalcStParam( ACT_ST_PARAM.KB, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.KB, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				at.st_param_curse = player.CalcStParam( ACT_ST_PARAM.CURSE, CActCharaBase.CalcAttackStParamVal( ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.CURSE, at.damage_chara_type, at.damage_chara_idx, ahp ), at.s_armor, is_just );
				
				// The buffer was just allocated, so no old structure needs releasing (third
				// argument false).
				Marshal.StructureToPtr( at, ptr, false );
				CActEventMgr.PushEvent( ev, ptr );
				// The buffer is released as soon as PushEvent returns, so the event data has to be
				// read from it within that call; afterwards the sender applies the same header and
				// payload to its own player through Event_DAMAGE.
				if( IntPtr.Zero != ptr ) Marshal.FreeHGlobal( ptr );

				/* Player ダメージ処理 */
				player.Event_DAMAGE( ev, at );
			}
		}
	}
	
	/*=====================================================================================*/
	/*!
		@brief	スキルチェンジ
	 */
	/*=====================================================================================*/
	public static void SetSkillChange()
	{
		// Header for a skill-set switch sent by the local player.
		ActEventBase	ev;
		ev = new ActEventBase();
		ev.id = ACT_EVENT.SKILL_CHANGE;
		ev.flag = ACT_EVENT_FLAG.SEND;
		ev.send_player_id = ActDef.m_self_id;
		ev.unique_id = 10;
		int size = CActEventMgr.s_act_event_size_tbl[ (int)ev.id ];
		IntPtr ptr = Marshal.AllocHGlobal( size );
		
		ActEvent_SKILL_CHANGE	evt;
		evt = new ActEvent_SKILL_CHANGE();
		
		// The new set is chosen from the current one: TYPE_1 becomes TYPE_2 and any other value
		// becomes TYPE_1, so a player on TYPE_2 sends TYPE_1.
		if( (int)m_player[ActDef.m_self_id].m_skill_set_type == (int)ACT_SKILL_SET_TYPE.TYPE_1 )
		{
			evt.skill_set_type = ACT_SKILL_SET_TYPE.TYPE_2;
		}
		else
		{
			evt.skill_set_type = ACT_SKILL_SET_TYPE.TYPE_1;
		}
		// The toggle is computed before Event_SKILL_CHANGE runs locally, so the event holds the
		// target set, not the old one.
		Marshal.StructureToPtr( evt, ptr, false );
		CActEventMgr.PushEvent( ev, ptr );
		if( IntPtr.Zero != ptr ) Marshal.FreeHGlobal( ptr );
		
		/* 操作プレイヤースキル変更 */
		m_player[ActDef.m_self_id].Event_SKILL_CHANGE( ev, evt );
	  
		// The icons read m_skill_set_type after Event_SKILL_CHANGE has run on the local player.
		m_ui.ChangeSkillIcon( m_player[ActDef.m_self_id].m_skill_set_type );
		/* 他プレイヤースキル変更 */
		for( int i = 0; i < 4; i++)
		{
			// The local slot is skipped because it was handled above; every other slot whose load
			// parameters mark it as ghost gets the same event applied directly.
			if( ActDef.m_self_id != i && ActDef.act_load_param.player[i].ghost == true )
			{
				m_player[i].Event_SKILL_CHANGE( ev, evt );
			}
		}
	}

	/*=====================================================================================*/
	/*!
		@brief	スクリーンアウト対策（強制TP）
	 */
	/*=====================================================================================*/
    void CheckScreenOutPos()
    {
		// The floor index is clamped to 0..Length-1 of the tower's stage list and written back, so
		// a bad m_kaisou is corrected here as a side effect.
		ActTowerData		tow_dat = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
		m_stage_set.m_kaisou = ActDef.Clampi( m_stage_set.m_kaisou, 0, tow_dat.stage_id.Length-1 );
		ActStageData		sta_dat = ActLoadData.GetActStageData( tow_dat.stage_id[m_stage_set.m_kaisou] );
		ActPlacementData	pla_dat = ActLoadData.GetActPlacementData( sta_dat.placement_id );
		
		// The tower, stage and placement data are loaded on every call, even when no reset
		// follows.
		if( m_player[ActDef.m_self_id] != null )
		{
			// Only the local player is checked; once its model falls below y = 0 (for example y =
			// -0.1) it is moved to its slot's spawn point from the placement data.
			if( m_player[ActDef.m_self_id].m_model.m_mdl.transform.position.y < 0.0f )
			{
				ActPlacePlayer	ppd = pla_dat.player[ActDef.m_self_id];
				Vector3			pos = new Vector3( ppd.x, ppd.y, ppd.z );
				m_player[ActDef.m_self_id].m_model.m_mdl.transform.position = pos;
			}
		}	
    }
	
	/*=====================================================================================*/
	/*!
		@brief	プレイヤー全滅チェック
		@retval	全滅していればtrue
	 */
	/*=====================================================================================*/
	public static bool IsPlayerAllDead()
	{
		// The result starts true and empty slots are skipped, so with all four slots null the
		// party counts as wiped.
		bool result = true;
		for( int i = 0; i < 4; i++ )
		{
			if( m_player[i] != null )
			{
				// The first living player settles the answer, so the loop stops there.
				if( m_player[i].IsCalc_live() == true )
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}
	
	/*=====================================================================================*/
	/*!
		@brief	BGMの再生リクエストを行う
		@retval	無し
	 */
	/*=====================================================================================*/
	void ExecBgm()
	{
		// The listener is moved only when the camera and the local player both exist; the volume
		// fade below runs either way.
		if( m_camera != null && m_player != null && m_player[ActDef.m_self_id] != null )
		{
			// During the boss entrance the listener sits at the camera; otherwise it sits at the
			// local player's model. Rotation always follows the camera.
			if( m_mode == ACT_MODE.BOSS_IN )
			{
				BGMManager.SetListeningPosition( m_camera.transform.position );
				BGMManager.SetListeningRotation( m_camera.transform.rotation );
			}
			else
			{
				BGMManager.SetListeningPosition( m_player[ActDef.m_self_id].m_model.m_mdl.transform.position );
				BGMManager.SetListeningRotation( m_camera.transform.rotation );
			}
		}
		
		// The volume stays put while the delay timer counts down; the timer may end slightly below
		// zero, which only ends the wait.
		if( m_bgm_volume_timer > 0.0f )
		{
			m_bgm_volume_timer -= Time.deltaTime;
		}
		else
		{
			if( m_bgm_volume < 1.0f )
			{
				// Volume rises by the frame time, so a fade from 0 to 1 takes about one second; at
				// 0.95 with a 0.1 s frame it would reach 1.05 and is clamped to 1.0 before being
				// applied.
				m_bgm_volume += Time.deltaTime;
				if( m_bgm_volume > 1.0f )
				{
					m_bgm_volume = 1.0f;
				}
				// SetVolume is called only while the volume is still rising, and once more on the
				// frame it reaches 1.0.
				BGMManager.SetVolume( m_bgm_volume );
			}
		}
	}
	
	/*=====================================================================================*/
	/*!
		@brief	スキルチェンジ
	 */
	/*=====================================================================================*/
	public static void SetSendDebugSkillChange()
	{
		// Debug variant of the skill switch, sending all seven skill stock entries of the local
		// player instead of a set type.
		ActEventBase	ev;
		ev = new ActEventBase();
		ev.id = ACT_EVENT.DEBUG_SKILL_CHANGE;
		ev.flag = ACT_EVENT_FLAG.SEND;
		ev.send_player_id = ActDef.m_self_id;
		ev.unique_id = 10;
		int size = CActEventMgr.s_act_event_size_tbl[ (int)ev.id ];
		IntPtr ptr = Marshal.AllocHGlobal( size );
		
		ActEvent_DEBUG_SKILL_CHANGE		evt;
		evt = new ActEvent_DEBUG_SKILL_CHANGE();
		// Stock slots 0 to 6 are copied one by one into the fixed fields of the payload struct.
		evt.skill_stock_0 = m_player[ActDef.m_self_id].m_skill_stock[0];
		evt.skill_stock_1 = m_player[ActDef.m_self_id].m_skill_stock[1];
		evt.skill_stock_2 = m_player[ActDef.m_self_id].m_skill_stock[2];
		evt.skill_stock_3 = m_player[ActDef.m_self_id].m_skill_stock[3];
		evt.skill_stock_4 = m_player[ActDef.m_self_id].m_skill_stock[4];
		evt.skill_stock_5 = m_player[ActDef.m_self_id].m_skill_stock[5];
		evt.skill_stock_6 = m_player[ActDef.m_self_id].m_skill_stock[6];
		// Same buffer handling as the other senders: copy in, push, free, then apply locally with
		// the local player as send_player_id.
		Marshal.StructureToPtr( evt, ptr, false );
		CActEventMgr.PushEvent( ev, ptr );
		if( IntPtr.Zero != ptr ) Marshal.FreeHGlobal( ptr );
		
		/* 操作プレイヤースキル変更 */
		Event_DEBUG_SKILL_CHANGE( ev, evt );
	}
	
	/*=====================================================================================*/
	/*!
		@brief	汎用イベント(固有処理)
	 */
	/*=====================================================================================*/
	public static void Event_HANYOU( ActEventBase ev_base, ActEvent_HANYOU data)
	{
        // Only the DARKNESS_1 type is acted on here, and only when boss slot 0 exists; the two
        // enum types are compared by their integer values.
        if (((int)data.type == (int)ACT_ENB_DARKNESS_TYPE.DARKNESS_1) && (m_boss[0] != null))
		{ /* ボス1に対して */
			m_boss[0].Event_HANYOU(ev_base, data);
		}
	}	
	
	/*=====================================================================================*/
	/*!
		@brief	スキルチェンジイベント
	 */
	/*=====================================================================================*/
	public static void Event_DEBUG_SKILL_CHANGE( ActEventBase ev_base, ActEvent_DEBUG_SKILL_CHANGE data)
	{
		// The sender's slot receives the seven stock entries in order.
		if( m_player[ev_base.send_player_id] != null )
		{
			m_player[ev_base.send_player_id].m_skill_stock[0] = data.skill_stock_0;
			m_player[ev_base.send_player_id].m_skill_stock[1] = data.skill_stock_1;
			m_player[ev_base.send_player_id].m_skill_stock[2] = data.skill_stock_2;
			m_player[ev_base.send_player_id].m_skill_stock[3] = data.skill_stock_3;
			m_player[ev_base.send_player_id].m_skill_stock[4] = data.skill_stock_4;
			m_player[ev_base.send_player_id].m_skill_stock[5] = data.skill_stock_5;
			m_player[ev_base.send_player_id].m_skill_stock[6] = data.skill_stock_6;
		}
		
		// Skill slot 0 always takes stock 0; the remaining three slots depend on the current skill
		// set.
		m_player[ev_base.send_player_id].m_skill_id[0] = m_player[ev_base.send_player_id].m_skill_stock[0];
		// TYPE_1 fills skill slots 1-3 from stock 1-3; any other set takes stock 4-6, mapped by
		// i-4+1, so stock 4 goes to slot 1 and stock 6 to slot 3.
		if( (int)m_player[ev_base.send_player_id].m_skill_set_type == (int)ACT_SKILL_SET_TYPE.TYPE_1 )
		{
			for (int i = 1; i < 4 ; i++)
			{
				m_player[ev_base.send_player_id].m_skill_id[i] = m_player[ev_base.send_player_id].m_skill_stock[i];
			}
		}
		else
		{
			for (int i = 4; i < 7 ; i++)
			{
				m_player[ev_base.send_player_id].m_skill_id[i-4+1] = m_player[ev_base.send_player_id].m_skill_stock[i];
			}
		}
	} 
	
	/*=====================================================================================*/
	/*!
		@brief	コントローラー操作（デバッグ）
	 */
	/*=====================================================================================*/
	void DebugControl()
	{


		// B kills every enemy through EnemyAllDeath and shows a status text at player 0's
		// position.
		if( Input.GetKeyDown( KeyCode.B ) == true )
		{ /* 敵全滅 */
			EnemyAllDeath();
			m_ui.SetStatusChangeMoji( m_player[0].m_model.m_pos, ACT_STATUS_CHANGE_MOJI.COUNTER_ATK );
		}
		// N sets HP to 1 on every existing player, enemy and boss, across 4, 30 and 5 slots.
		if( Input.GetKeyDown( KeyCode.N ) == true )
		{ /* すべて全滅寸前 */
			for( int i = 0; i < 4; i++ )
			{
				if( m_player[i] != null ) m_player[i].m_hp = 1;
			}
			for( int i = 0; i < 30; i++ )
			{
				if( m_enemy[i] != null ) m_enemy[i].m_hp = 1;
			}
			for( int i = 0; i < 5; i++ )
			{
				if( m_boss[i] != null ) m_boss[i].m_hp = 1;
			}		}
		// M toggles the camera target: from a debug target back to the local player, otherwise to
		// the controlled boss, or failing that the controlled enemy.
		if( Input.GetKeyDown( KeyCode.M ) == true )
		{ /* カメラターゲット変更 */
			// The flag is set only when a debug target was actually assigned, so a missing boss or
			// enemy leaves the camera and flag unchanged.
			if( m_debug_camera_tgt_en == true )
			{
				m_camera.m_targetTransform = m_player[ActDef.m_self_id].m_model.m_mdl.transform;
				m_debug_camera_tgt_en = false;
			}
			else if( DBGPRM.DEBUG_ENB_CONTROL == true )
			{
				if( m_boss[DBGPRM.DEBUG_ENB_CONTROL_IDX] != null )
				{
					m_camera.m_targetTransform = m_boss[DBGPRM.DEBUG_ENB_CONTROL_IDX].m_model.m_mdl.transform;
					m_debug_camera_tgt_en = true;
				}
			}
			else if( DBGPRM.DEBUG_EN_CONTROL == true )
			{
				if( m_enemy[DBGPRM.DEBUG_EN_CONTROL_IDX] != null )
				{
					m_camera.m_targetTransform = m_enemy[DBGPRM.DEBUG_EN_CONTROL_IDX].m_model.m_mdl.transform;
					m_debug_camera_tgt_en = true;
				}
			}
		}
		// L opens the door of the current floor by sending DOOR_IN_OPEN and then applying it
		// locally.
		if( Input.GetKeyDown( KeyCode.L ) == true )
		{ /* 現在の階層の扉を開ける */
			ActEventBase	ev;
			ev = new ActEventBase();
			ev.id = ACT_EVENT.DOOR_IN_OPEN;
			ev.flag = ACT_EVENT_FLAG.SEND;
			// This header uses a fixed sender id of 1 rather than the local player id and leaves
			// unique_id at its default.
			ev.send_player_id = 1;
			int size = CActEventMgr.s_act_event_size_tbl[ (int)ev.id ];
			IntPtr ptr = Marshal.AllocHGlobal( size );
			
			ActEvent_DOOR_IN_OPEN	evt;
			evt = new ActEvent_DOOR_IN_OPEN();
			// The payload carries the current floor index.
			evt.kaisou = m_stage_set.m_kaisou;
			Marshal.StructureToPtr( evt, ptr, false );
			CActEventMgr.PushEvent( ev, ptr );
			if( IntPtr.Zero != ptr ) Marshal.FreeHGlobal( ptr );
			
			Event_DOOR_IN_OPEN( ev, evt );
		}
	}

	/*=====================================================================================*/
	/*!
		@brief	ゲーム中ステータス状態文字表示（デバッグ）
	 */
	/*=====================================================================================*/
	void DebugDrawMoji()
	{
		// All three tables must exist; after that only the local player is required, and the enemy
		// and boss sections check their own slots.
		if( m_player == null ) return;
		if( m_enemy == null ) return;
		if( m_boss == null ) return;
		
		CActPlayer		player;
		CActEnemy		enemy;
		CActEnemyBoss	boss;
		player	= m_player[ActDef.m_self_id];
		enemy	= m_enemy[0];
		boss	= m_boss[0];
		
		if( player == null ) return;
		
		int				DRAW_X = -400;
		int				DRAW_Y = 300;
		int				DRAW_ADD_Y = -20;
		int				DRAW_LINE = 0;
		
		Vector3			pl_cc_pos	= m_player[ActDef.m_self_id].m_model.m_chara_controller.transform.position;
		Vector3			pl_neck_pos = m_player[ActDef.m_self_id].m_model.m_node_trans[0].transform.localPosition;
		Vector3			pl_neck_pos2= m_player[ActDef.m_self_id].m_model.m_node_trans[1].transform.localPosition;
		// The motion states are cast to their enum so the text shows state names; pl_dat is looked
		// up by the current state and the player's job.
		ACT_MOTION_PL_STATE now_pl_state = (ACT_MOTION_PL_STATE)player.m_motion_state;
		ACT_MOTION_PL_STATE next_pl_state = (ACT_MOTION_PL_STATE)player.m_next_motion_state;
		
		ActMotionPlayerData pl_dat = ActLoadData.GetActMotionPlayerData( now_pl_state, (ACT_PL_JOB)player.m_job );

        // Format "D2" pads to two digits, so a hit type of 5 prints as 05.
        DebugPrint.Draw("PL now m_motion_state = " + now_pl_state + " m_hit_type = " + pl_dat.hit_type.ToString("D2") +
						" c:" + pl_dat.coliType.ToString("D2") + " h:" + pl_dat.hitType.ToString("D2") + " pl_timer=" + player.m_timer + " m_att_hit_uniq = " + player.m_att_hit_uniq + " player.m_att_hit_sign = " + player.m_att_hit_sign );
		DRAW_LINE++;
		DebugPrint.Draw("PL next m_motion_state = " + next_pl_state + " m_hit_type = " + now_pl_state +
						" pl_cc_pos x:" + pl_cc_pos.x + " y:" + pl_cc_pos.y + " z:" + pl_cc_pos.z +
						" pl_cc_enb:" + m_player[ActDef.m_self_id].m_model.m_chara_controller.enabled );  
		DRAW_LINE++;
		DebugPrint.Draw("PL reg_sp_skill_dist x=" + player.reg_sp_skill_dist.x + " y=" + player.reg_sp_skill_dist.y + " z=" + player.reg_sp_skill_dist.z +
						" pl_neck_pos x:" + pl_neck_pos.x + " y:" + pl_neck_pos.y + " z:" + pl_neck_pos.z );
		DRAW_LINE++;
		DebugPrint.Draw("PL sp_neck_position=" + player.m_debug_neck_posin.ToString() + " match_start=" + player.m_debug_match_startposin.ToString() );
		DRAW_LINE++;
		DebugPrint.Draw("PL att_mdl_scale=" + player.GetAtModelScaleVal() + " jump_vec x=" + player.m_debug_jump_vec.x + " y=" + player.m_debug_jump_vec.y + " z=" + player.m_debug_jump_vec.z + 
						" m_move_sync_dist:" + player.m_move_sync_dist.x + "," + player.m_move_sync_dist.y + "," + player.m_move_sync_dist.z  );
		DRAW_LINE++;    
		DebugPrint.Draw("PL VF m_drag_len=" + player.m_veloc_flow.m_drag_len + " now speed=" + player.m_veloc_flow.m_now_speed + 
		" rot_y=" + m_player[ActDef.m_self_id].m_model.m_mdl.transform.rotation.eulerAngles.y );
		DRAW_LINE++;
		DebugPrint.Draw("PL pos x=" + m_player[ActDef.m_self_id].m_model.m_mdl.transform.position.x + " y=" + m_player[ActDef.m_self_id].m_model.m_mdl.transform.position.y + " z=" + m_player[ActDef.m_self_id].m_model.m_mdl.transform.position.z + 
						" kouti_timer:" + pl_dat.none_armor_timeykm + " player.m_near_wait_timer:" + player.m_near_wait_timer);
		DRAW_LINE++;
		DebugPrint.Draw("PL angry_ykm=" + m_player[ActDef.m_self_id].m_angry_timer + " damage_kaisuu=" + player.m_damage_sp_defense_uniq_idx + "attack_wait_idx=" + (int)player.m_jump_att_ctrl.m_sp_uniq + " m_bo_team_gage=" + player.m_bostock );
		DRAW_LINE++;

		
		DebugPrint.Draw("PL KOSI_POS x=" + player.m_model.m_kosi_pos.x + " y=" + player.m_model.m_kosi_pos.y + " z=" + player.m_model.m_kosi_pos.z );
		DRAW_LINE++;
		DebugPrint.Draw("PL ratio_time = " + player.ratio_time);  
		DRAW_LINE++;   
		DebugPrint.Draw("");
		DRAW_LINE++;
		DebugPrint.Draw("");
		DRAW_LINE++;
		DebugPrint.Draw("");
		DRAW_LINE++;
		
		if( m_camera != null )
		{
			DebugPrint.Draw("CAMERA state = " + m_camera.m_state + " tgt_en = " + m_debug_camera_tgt_en );
			DRAW_LINE++;
			DebugPrint.Draw("CAMERA v = " + m_camera.debug_veloc.x + "," + m_camera.debug_veloc.y + "," + m_camera.debug_veloc.z );
			DRAW_LINE++;
		}
		
		// The enemy section always reads slot 0 and is shown only when that slot is filled.
		if( enemy != null )
		{ /* 操作中の敵 */
			ACT_MOTION_EN_STATE now_en_state = (ACT_MOTION_EN_STATE)enemy.m_motion_state;
			ActMotionEnemyData   en_dat = ActLoadData.GetActMotionEnemyData( now_en_state );
			DebugPrint.Draw("EN now m_motion_state = " + now_en_state + " m_hit_type = " + en_dat.hit_type.ToString("D2") + 
							" r:" + en_dat.result + " timer=" + enemy.m_timer );
			DRAW_LINE++;
			DebugPrint.Draw("EN now_attack_action = " + now_en_state + " dist x:" + enemy.m_dist.x + " dist z:" + enemy.m_dist.z +
							" m_jump_pos x:" + enemy.m_jump_pos.x + " y:" + enemy.m_jump_pos.y + " z:" + enemy.m_jump_pos.z +
							" m_jump_rot:" + enemy.m_jump_target_rot_y + " rot y:" + m_enemy[0].m_model.m_mdl.transform.rotation.eulerAngles.y );
			DRAW_LINE++;
			// Per-axis waist offsets between player and enemy, printed with two decimals, so 1.234
			// shows as 1.23.
			DebugPrint.Draw("P/E dist x:" + (player.m_model.m_kosi_pos.x-enemy.m_model.m_kosi_pos.x).ToString("0.00") + " y:" + (player.m_model.m_kosi_pos.y-enemy.m_model.m_kosi_pos.y).ToString("0.00") + " z:" + (player.m_model.m_kosi_pos.z-enemy.m_model.m_kosi_pos.z).ToString("0.00") );
			DRAW_LINE++;
		}
		
		// Boss text appears only for slot 0 and only while that boss is being calculated.
		if( boss != null && boss.IsCalc() == true )
		{ /* ボス敵 */
			ACT_MOTION_ENB_STATE now_enb_state = (ACT_MOTION_ENB_STATE)boss.m_motion_state;
			ActMotionEnemyBossData	enb_dat = ActLoadData.GetActMotionEnemyBossData( now_enb_state );
			
            DebugPrint.Draw("BOSS[0]WAIT COUNT=" + boss.m_wait_count + ":" + boss.m_ykm);
            DRAW_LINE++;
            DebugPrint.Draw("no = " + (int)boss.m_job + " now_st = " + now_enb_state + " HIT_TYPE:" + enb_dat.hit_type.ToString("D2")+( boss.IsCalcDamageHit()==false) );
			DRAW_LINE++;
			DebugPrint.Draw("");
			DRAW_LINE++;
			DebugPrint.Draw("");
			DRAW_LINE++;
			DebugPrint.Draw("");
			DRAW_LINE++;
			DebugPrint.Draw("");
			DRAW_LINE++;
			DebugPrint.Draw("");
			DRAW_LINE++;
			DebugPrint.Draw("");
			DRAW_LINE++;
			for( int i = 0; i < CActCharaBase.ACT_CHANCE_BOSS_COUNT; i++ ) 
            {
				DebugPrint.Draw("");
            }
			DRAW_LINE++;
			DebugPrint.Draw("");
			DRAW_LINE++;
			DRAW_LINE++;
		}
		
		DebugPrint.Draw("");
		DRAW_LINE++;

		// The sync-attack lines use the same slot 0 boss and the same IsCalc condition.
		if( m_boss[0] != null && m_boss[0].IsCalc() == true )
		{
			switch( m_boss[0].m_sync_attack_state )
			{
			case ACT_SYNC_ATTACK_STATE.NONE             : break;
			case ACT_SYNC_ATTACK_STATE.READY            : break;
			case ACT_SYNC_ATTACK_STATE.READY_WAIT       : break;
			case ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT  : break;
			case ACT_SYNC_ATTACK_STATE.READY_SEND_OK    : break;
			case ACT_SYNC_ATTACK_STATE.READY_OK		    : break;
			case ACT_SYNC_ATTACK_STATE.ACT_END		    : break;
			case ACT_SYNC_ATTACK_STATE.END_WAIT		    : break;
			case ACT_SYNC_ATTACK_STATE.END              : break;
			case ACT_SYNC_ATTACK_STATE.TGT_CHANGE_LOCK	: break;
			}
			DebugPrint.Draw("BOSS SYNC ATK state = " + m_boss[0].m_sync_attack_state + " all_sta = " + ActDef.m_bp_end + " res_en = " + m_boss[0].m_att_ctrl.m_result_en);
			DRAW_LINE++;
			DebugPrint.Draw("BOSS sy_pos x = " + m_boss[0].m_model.m_pos.x + " y = " + m_boss[0].m_model.m_pos.y + " z = " + m_boss[0].m_model.m_pos.z + " - att = " + m_boss[0].m_att_ctrl.m_sync_att_trg );
			DRAW_LINE++;
			for( int i = 0; i < 4; i++ ) 
            {
				if( m_player[i] != null )
                {
				    DebugPrint.Draw("");
				    DRAW_LINE++;
                }
            }
		}


		/* マウスの座標 */
		if( Input.GetMouseButton( 0 ) == true )
		{
			// While the left mouse button is held, its screen position is printed as whole pixels.
			Vector3 mouse = Input.mousePosition;
			int		x = ((int)mouse.x);
			int		y = ((int)mouse.y);
			DebugPrint.Draw("Mouse x=" + x + " y=" + y );
			DRAW_LINE++;
		}

		// One line per active touch, tagged with its touch index.
		for( int i=0; i < Input.touchCount; i++ )
		{
			Vector3 mouse = Input.GetTouch(i).position;
			int		x = ((int)mouse.x);
			int		y = ((int)mouse.y);
			DebugPrint.Draw("Touch["+i+"] x=" + x + " y=" + y );
			DRAW_LINE++;
		}
	}
	

	/*=====================================================================================*/
	/*!
		@brief	ボスAI状態遷移用文字表示（デバッグ）
	 */
	/*=====================================================================================*/
	void DebugDrawMojiBossAi()
	{
		// Boss AI text needs the same three tables and the local player; everything it prints
		// comes from boss slot 0.
		if( m_player == null ) return;
		if( m_enemy == null ) return;
		if( m_boss == null ) return;
		
		CActPlayer		player;
		CActEnemyBoss	boss;
		player	= m_player[ActDef.m_self_id];
		boss	= m_boss[0];
		
		if( player == null ) return;
		
		int				DRAW_X = -400;
		int				DRAW_Y = 200;
		int				DRAW_ADD_Y = -20;
		int				DRAW_LINE = 0;
		
		if( m_boss[0] != null && m_boss[0].IsCalc() == true )
		{
			switch( m_boss[0].m_sync_attack_state )
			{
			case ACT_SYNC_ATTACK_STATE.NONE             : break;
			case ACT_SYNC_ATTACK_STATE.READY            : break;
			case ACT_SYNC_ATTACK_STATE.READY_WAIT       : break;
			case ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT  : break;
			case ACT_SYNC_ATTACK_STATE.READY_SEND_OK    : break;
			case ACT_SYNC_ATTACK_STATE.READY_OK		    : break;
			case ACT_SYNC_ATTACK_STATE.ACT_END		    : break;
			case ACT_SYNC_ATTACK_STATE.END_WAIT		    : break;
			case ACT_SYNC_ATTACK_STATE.END              : break;
			case ACT_SYNC_ATTACK_STATE.TGT_CHANGE_LOCK	: break;
			}
			DebugPrint.Draw("BOSS SYNC ATK state = " + m_boss[0].m_sync_attack_state + " all_sta = " + ActDef.m_bp_end + " res_en = " + m_boss[0].m_att_ctrl.m_result_en + " id:" + (int)m_boss[0].m_job + "   nexton=" + m_boss[0].m_next_mtn_on );
			DRAW_LINE++;
			DebugPrint.Draw("BOSS sy_pos x = " + m_boss[0].m_model.m_pos.x + " y = " + m_boss[0].m_model.m_pos.y + " z = " + m_boss[0].m_model.m_pos.z + " - att = " + m_boss[0].m_att_ctrl.m_sync_att_trg );
			DRAW_LINE++;
			for( int i = 0; i < 4; i++ ) 
            {
				if( m_player[i] != null )
                {
				    DebugPrint.Draw("");
				    DRAW_LINE++;
                }
            }

			// The think timer is cut to an integer for display, so 2.9 prints as 2.
			int time = (int)boss.m_think_atk1_timer;
			DebugPrint.Draw("THINK TIMERm = " + time );
			DRAW_LINE++;
		}
	}

	/*=====================================================================================*/
	/*!
		@brief	キャラとかの当たり判定描画（デバッグ）
	 */
	/*=====================================================================================*/
	void DebugDrawCharaColi()
	{
		// Collision spheres are placed only for characters being calculated and only while
		// DEBUG_SPHERE is on.
		if( m_player == null ) return;
		if( m_enemy == null ) return;
		if( m_boss == null ) return;
		
		CActPlayer		player;
		player	= m_player[ActDef.m_self_id];
		
		if( player == null ) return;
		
		/****************************/
		/* 当たり判定を球体で表示 */
		/****************************/
		if( DBGPRM.DEBUG_SPHERE == true )
		{ /* プレイヤーオブジェクト */
			// Players get one sphere each at their waist position.
			for( int idx = 0; idx < 4; idx++ )
			{
				if( m_player[idx] != null )
				{
					if( m_player[idx].IsCalc() == true )
					{
						int hit_idx = 0;
						ActPlayerData	dat = ActLoadData.GetActPlayerData( (ACT_PL_JOB)m_player[idx].m_job );
						
						/* 当たりの腰位置コライダー */
						Vector3 hit_pos = m_player[idx].m_model.m_kosi_pos;
						Vector3 trans = Vector3.zero;
						Matrix4x4		mtx_model	= Matrix4x4.identity;
						Matrix4x4		mtx_rot		= Matrix4x4.identity;
						Vector3			scale		= Vector3.zero;
						
						// Sphere scale is the collision radius doubled (a diameter) divided by the
						// model scale; a radius of 0.5 with scale 2 gives 0.5.
						float w = dat.m_numCollisionHit * 2.0f / dat.m_numModelScale;
						scale.Set( w, w, w );
						Quaternion rot = Quaternion.identity;
						
						mtx_rot.SetTRS( trans, Quaternion.identity, Vector3.one );
						mtx_model.SetTRS( hit_pos, rot, Vector3.one );
						// Both matrices have identity rotation and the rotation matrix has zero
						// translation, so the product's translation column equals hit_pos and the
						// sphere lands exactly on the waist point.
						Matrix4x4 mtx_view = mtx_model * mtx_rot;
	 					Vector4 posh = mtx_view.GetColumn(3);
						
						m_player[idx].m_debug_sphere[hit_idx].renderer.enabled = true;
						m_player[idx].m_debug_sphere[hit_idx].transform.position = posh;
						m_player[idx].m_debug_sphere[hit_idx].transform.localScale = scale;
						
						/* HIT数のインクリメント */
						hit_idx++;
						// The index is held at the last sphere, so extra hits would reuse that
						// sphere; players and enemies use only sphere 0 here.
						if( hit_idx >= CActCharaBase.DEBUG_SPHERE_MAX ) hit_idx = CActCharaBase.DEBUG_SPHERE_MAX-1;
					}
				}
			}
			
			/*********************/
			/* エネミー当たり判定 */
			/*********************/
			for( int idx = 0; idx < 30; idx++ )
			{
				if( m_enemy[idx] != null )
				{
					if( m_enemy[idx].IsCalc() == true )
					{
						int hit_idx = 0;
						ActEnemyData	dat = ActLoadData.GetActEnemyData( (ACT_EN_JOB)m_enemy[idx].m_job );
						
						/* 当たりの腰位置コライダー */
						Vector3 hit_pos = m_enemy[idx].m_model.m_kosi_pos;
						Vector3 trans = Vector3.zero;
						Matrix4x4		mtx_model	= Matrix4x4.identity;
						Matrix4x4		mtx_rot		= Matrix4x4.identity;
						Vector3			scale		= Vector3.zero;
						
						Quaternion rot = Quaternion.identity;
						
						float w = dat.hit_r * 2.0f / dat.scale;
						scale.Set( w, w, w );

						mtx_rot.SetTRS( trans, Quaternion.identity, Vector3.one );
						mtx_model.SetTRS( hit_pos, rot, Vector3.one );
						Matrix4x4 mtx_view = mtx_model * mtx_rot;
	 					Vector4 posh = mtx_view.GetColumn(3);
						
						m_enemy[idx].m_debug_sphere[hit_idx].renderer.enabled = true;
						m_enemy[idx].m_debug_sphere[hit_idx].transform.position = posh;
						m_enemy[idx].m_debug_sphere[hit_idx].transform.localScale = scale;
						
						/* HIT数のインクリメント */
						hit_idx++;
						if( hit_idx >= CActCharaBase.DEBUG_SPHERE_MAX ) hit_idx = CActCharaBase.DEBUG_SPHERE_MAX-1;
					}
				}
			}
			
			/***********************/
			/* エネミーボス当たり判定 */
			/***********************/
			for( int idx = 0; idx < 5; idx++ )
			{
				if( m_boss[idx] != null )
				{
					if( m_boss [idx].IsCalc() == true )
					{
						int hit_idx = 0;
						ActEnemyBossData	dat = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_boss [idx].m_job );
						for( int p_idx = 0; p_idx < CActCharaBase.ACT_ENB_PARTS_MAX; p_idx++ )
						{
							// Parts whose node is -1 are skipped without taking a sphere, so if
							// parts 0 and 2 are valid and part 1 is not, they use spheres 0 and 1.
							if( (int)dat.hit[p_idx].node != -1 )
							{
								/* 指定したノード情報 */
								Vector3 hit_pos = m_boss[idx].GetNodePos( dat.hit[p_idx].node );
								// Sphere scale for a part is its radius doubled divided by the
								// boss scale; a radius of 1 with scale 4 gives 0.5.
								float	rate	= dat.hit[p_idx].radius * 2.0f / dat.scale;
								Vector3 trans = Vector3.zero;
								Matrix4x4		mtx_model	= Matrix4x4.identity;
								Matrix4x4		mtx_rot		= Matrix4x4.identity;
								Vector3 scale = Vector3.zero;
								Quaternion rot = Quaternion.identity;
								scale.Set( rate, rate, rate );
								mtx_rot.SetTRS( trans, Quaternion.identity, Vector3.one );
								
								mtx_model.SetTRS( hit_pos, rot, Vector3.one );
								Matrix4x4 mtx_view = mtx_model * mtx_rot;
	 							Vector4 posh = mtx_view.GetColumn(3);
								
								m_boss[idx].m_debug_sphere[hit_idx].renderer.enabled = true;
								m_boss[idx].m_debug_sphere[hit_idx].transform.position = posh;
								m_boss[idx].m_debug_sphere[hit_idx].transform.localScale = scale;
								
								/* HIT数のインクリメント */
								hit_idx++;
								// Past DEBUG_SPHERE_MAX valid parts, later parts overwrite the
								// last sphere instead of going out of range.
								if( hit_idx >= CActCharaBase.DEBUG_SPHERE_MAX ) hit_idx = CActCharaBase.DEBUG_SPHERE_MAX-1;
							}
						}					
					}
				}
			}
		}
	}
}
