/*
 * Handles a set of in-battle events and the player's target selection as static members of
 * ActMain. The senders (chat, anger, treasure box, heal stone) share one pattern. Each fills an
 * ActEventBase, copies a payload struct into an unmanaged buffer sized from CActEventMgr's size
 * table, pushes it, frees the buffer, then applies the same payload locally through the matching
 * Event_ handler. The targeting methods share the camera's target fields, m_ui.m_target_node and
 * the self player's m_last_en_idx/m_last_ch_type. After a pick they force the camera to
 * m_tgt_data.next_id unless it is already in a lock, fixed, motion or target camera type.
 * m_next_in_flag gates targeting: enemies and bosses need the self flag set, and other players
 * need the same flag as self.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public partial class ActMain : MonoBehaviour {

	/// <summary>
	/// Sends a chat stamp from the local player with unique_id 11, then shows the balloon locally,
	/// since the sender also applies its own event.
	/// </summary>
	public static void SetChatId( ACT_CHAT_ID chat_id )
	{
		ActEventBase ev_base = new ActEventBase();
		ev_base.id					= ACT_EVENT.CHAT;
		ev_base.flag				= ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id		= ActDef.m_self_id;
		ev_base.unique_id			= 11;
		
		// The table entry for the event id must be at least the marshalled size of ActEvent_CHAT,
		// because StructureToPtr writes that many bytes into the buffer.
		int size = CActEventMgr.s_act_event_size_tbl[(int)ev_base.id];
		IntPtr data = Marshal.AllocHGlobal( size );
		
		ActEvent_CHAT	p_data = new ActEvent_CHAT();
		
		p_data.player_idx	= ActDef.m_self_id;
		p_data.chat_id		= chat_id;
		
		// false is passed because the buffer was just allocated and holds no earlier structure
		// whose references would need releasing.
		Marshal.StructureToPtr( p_data, data, false );
		CActEventMgr.PushEvent( ev_base, data );
		
		// The buffer is released as soon as PushEvent returns. The local call below gets the
		// managed p_data, not the freed pointer.
		if (IntPtr.Zero != data) {
			Marshal.FreeHGlobal( data );
		}
		Event_CHAT(ev_base, p_data);
	}
	public static void Event_CHAT(ActEventBase ev_base, ActEvent_CHAT data)
	{
		ActUI.OpenChatBalloon(ev_base.send_player_id, data.chat_id);
	}

	/// <summary>
	/// Applies a position set to a player, enemy or boss. The event is dropped unless the sender
	/// index is in range, the sender exists, and the sender is calculating or in dead-wait. Players
	/// accept the same two states. Enemies and bosses accept only IsCalc.
	/// </summary>
	public static void Event_SET_POS( ActEventBase ev_base, ActEvent_SET_POS data ) {
		if ( ev_base.send_player_id < 0 || ev_base.send_player_id >= m_player.Length ) {
			return;
		}
		if ( m_player[ev_base.send_player_id] == null ) {
			return;
		}
		if ( false == (m_player[ev_base.send_player_id].IsCalc() || m_player[ev_base.send_player_id].IsCalc_dead_wait()) ) {
			return;
		}

		// A chara_type outside the three handled kinds reaches DEBUG_BREAK and changes nothing.
		switch( data.chara_type ) {
		case ACT_CHARA_TYPE.PLAYER: {
			if ( data.chara_idx < 0 || data.chara_idx >= m_player.Length ) {
				return;
			}
			if ( m_player[data.chara_idx] == null ) {
				return;
			}
			if ( false == (m_player[data.chara_idx].IsCalc() || m_player[data.chara_idx].IsCalc_dead_wait()) ) {
				return;
			}
			// Before the move, the player's effects are cleared and its motion is forced to IDLE.
			// Afterwards its fly data and charge state are dropped, so no action in progress
			// carries over to the new position.
			m_player[data.chara_idx].AllClearEffectPlay();
			m_player[data.chara_idx].SetForceActMotionState( ACT_MOTION_PL_STATE.IDLE );
			m_player[data.chara_idx].Event_SET_POS( ev_base, data );
			CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.PLAYER, data.chara_idx );
			m_player[data.chara_idx].m_charge_state = ACT_CHARGE_STATE.NONE;
			m_player[data.chara_idx].m_charge_pow = 0.0f;

			// The stored ground height follows the new y. A player set to pos.y = 2.5 gets
			// m_jimen_y = 2.5.
			m_player[data.chara_idx].m_jimen_y = data.pos.y;
			break;
		}
		case ACT_CHARA_TYPE.ENEMY: {
			if ( data.chara_idx < 0 || data.chara_idx >= m_enemy.Length ) {
				return;
			}
			if ( m_enemy[data.chara_idx] == null ) {
				return;
			}
			if ( false == m_enemy[data.chara_idx].IsCalc() ) {
				return;
			}
			m_enemy[data.chara_idx].Event_SET_POS( ev_base, data );
			break;
		}
		case ACT_CHARA_TYPE.ENEMY_BOSS: {
			if ( data.chara_idx < 0 || data.chara_idx >= m_boss.Length ) {
				return;
			}
			if ( m_boss[data.chara_idx] == null ) {
				return;
			}
			if ( false == m_boss[data.chara_idx].IsCalc() ) {
				return;
			}
			m_boss[data.chara_idx].Event_SET_POS( ev_base, data );
			break;
		}
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
	}
	
	/// <summary>
	/// Marks a player as having entered the next area. chara_idx must be within both m_next_in_flag
	/// and m_player. The loop below also indexes slots 0 to 3 directly, so both arrays need at
	/// least four entries.
	/// </summary>
	public static void Event_NEXT_IN( ActEventBase ev_base, ActEvent_NEXT_IN data ) {
		if ( data.chara_idx < 0 || data.chara_idx >= m_next_in_flag.Length || data.chara_idx >= m_player.Length ) {
			return;
		}
		// Without a server, every existing player among the first four is flagged at once,
		// whatever chara_idx says. With a server, only chara_idx is flagged.
		if ( ActDef.act_load_param.no_server_mode ) {
			for( int i=4-1;i>=0;--i ) {
				if ( m_player[i] == null ) {
					continue;
				}
				m_next_in_flag[i] = true;
			}
		} else {
			m_next_in_flag[data.chara_idx] = true;
		}
		// The camera target is dropped when it is the sending player. This check uses
		// send_player_id, not chara_idx.
		if ( m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER && m_camera.m_target_chara_idx == ev_base.send_player_id ) {
			m_camera.m_target_chara = null;
			m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
			m_camera.m_target_chara_idx = -1;
		}
		
		if (m_player[data.chara_idx] != null) {
			// The entering player loses all status changes and gets PL_MUTEKI through
			// SetStatusChange.
			m_player[data.chara_idx].StatusChangeAllClear();
			m_player[data.chara_idx].SetStatusChange(ACT_STATUS_CHANGE.PL_MUTEKI, ACT_CHARA_TYPE.PLAYER, 0, false, 0.0f);
			m_player[data.chara_idx].isValidBadStatus = true;
		}
	}
	
	/// <summary>
	/// Locks forced movement and places each calculating player among the first four at the
	/// boss-stage placement. The placement is found through tower data, then the stage for floor
	/// m_kaisou, then that stage's placement data.
	/// </summary>
	public static void SetBossMotionPlayer() {
		m_force_move_lock = true;
		
		ActTowerData	data_tower        = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
		ActStageData	data_stage        = ActLoadData.GetActStageData( data_tower.stage_id[m_stage_set.m_kaisou] );
		ActPlacementData    data_place   = ActLoadData.GetActPlacementData( data_stage.placement_id );
		
		for ( int i=0;i<4;++i ) {
			if ( m_player[i] == null ) {
				continue;
			}
			if ( false == m_player[i].IsCalc() ) {
				continue;
			}
			m_player[i].ExecModel( FORCE_LOCK.OFF );
			m_player[i].SetForceActMotionState( ACT_MOTION_PL_STATE.IDLE );
			// m_move_speed is set to the jump from the old position to the placement point. A
			// player at (1,0,2) placed at (3,0,5) gets (2,0,3).
			m_player[i].m_move_speed = new Vector3(data_place.player[i].x-m_player[i].m_model.m_pos.x, data_place.player[i].y-m_player[i].m_model.m_pos.y, data_place.player[i].z-m_player[i].m_model.m_pos.z);
			// The model position, the corrected position m_hosei_pos and the Unity transform are
			// all set to the same point, and all three rotation fields get the placement angle.
			m_player[i].m_model.m_pos = new Vector3( data_place.player[i].x, data_place.player[i].y, data_place.player[i].z );
			m_player[i].m_hosei_pos = m_player[i].m_model.m_pos;
			m_player[i].m_model.m_mdl.transform.position = m_player[i].m_model.m_pos;
			m_player[i].m_model.m_rot_y  = data_place.player[i].ang;
			m_player[i].m_tgt_rot_y  = data_place.player[i].ang;
			m_player[i].m_rot_y  = data_place.player[i].ang;
		}
	}

	/// <summary>
	/// Sends an anger event whose target kind and value come from the attack data, then applies it
	/// locally through Event_IKARI_ALL. unique_id is left at its default.
	/// </summary>
	public static void SetIkari(ACT_CHARA_TYPE chara_type, int chara_idx, int pl_idx, ActAttackData p_at_data)
	{
		ActEventBase ev_base = new ActEventBase();
		ev_base.id					= ACT_EVENT.IKARI;
		ev_base.flag				= ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id		= ActDef.m_self_id;
		
		int size = CActEventMgr.s_act_event_size_tbl[(int)ev_base.id];
		IntPtr data = Marshal.AllocHGlobal( size );
		
		ActEvent_IKARI	p_data = new ActEvent_IKARI();
		p_data.chara_type	= chara_type;
		p_data.chara_idx	= chara_idx;
		p_data.player_idx	= pl_idx;
		p_data.ikari_tgt	= p_at_data.ikari_tgt;
		p_data.ikari		= p_at_data.ikari;
		
		Marshal.StructureToPtr( p_data, data, false );
		CActEventMgr.PushEvent( ev_base, data );
		
		if (IntPtr.Zero != data) {
			Marshal.FreeHGlobal( data );
		}
		Event_IKARI_ALL(p_data);
	}
	/// <summary>
	/// Routes anger to enemies. TEKI hits the one character named by chara_type and chara_idx, and
	/// fails the same checks as Event_SET_POS by breaking instead of returning. TEKI_ALL hits every
	/// calculating enemy in slots 0 to 29 and boss in slots 0 to 4. Any other ikari_tgt does
	/// nothing.
	/// </summary>
	public static void Event_IKARI_ALL(ActEvent_IKARI data)
	{
		switch(data.ikari_tgt) {
		case ACT_IKARI_TGT.TEKI:
			switch( data.chara_type ) {
			case ACT_CHARA_TYPE.ENEMY: {
				if ( data.chara_idx < 0 || data.chara_idx >= m_enemy.Length ) {
					break;
				}
				if ( m_enemy[data.chara_idx] == null ) {
					break;
				}
				if ( false == m_enemy[data.chara_idx].IsCalc() ) {
					break;
				}
				m_enemy[data.chara_idx].Event_IKARI( data );
				break;
			}
			case ACT_CHARA_TYPE.ENEMY_BOSS: {
				if ( data.chara_idx < 0 || data.chara_idx >= m_boss.Length ) {
					break;
				}
				if ( m_boss[data.chara_idx] == null ) {
					break;
				}
				if ( false == m_boss[data.chara_idx].IsCalc() ) {
					break;
				}
				m_boss[data.chara_idx].Event_IKARI( data );
				break;
			}
			// A PLAYER chara_type under TEKI lands here and triggers DEBUG_BREAK.
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			break;
		case ACT_IKARI_TGT.TEKI_ALL:
			for ( int j=0;j<30;++j ) {
				if ( m_enemy[j] == null ) {
					continue;
				}
				if ( false == m_enemy[j].IsCalc() ) {
					continue;
				}
				m_enemy[j].Event_IKARI( data );
			}
			for ( int j=0;j<5;++j ) {
				if ( m_boss[j] == null ) {
					continue;
				}
				if ( false == m_boss[j].IsCalc() ) {
					continue;
				}
				m_boss[j].Event_IKARI( data );
			}
			break;
		}
	}
	/// <summary>
	/// Kills all 30 enemy slots. A calculating enemy goes to hp 0 with statuses, effects and stun
	/// cleared, and is forced into the DOWN motion. Any other enemy is set straight to
	/// ACT_EXIST.END with hp 0 and state NOW.
	/// </summary>
	public static void EnemyAllDeath() {
		for ( int i=0;i<30;++i ) {
			CActEnemy e = m_enemy[i];
			if ( e == null ) {
				continue;
			}
			if ( e.IsCalc() ) {
				e.m_hp			= 0;
				e.StatusChangeAllClear();
				e.AllClearEffectPlay();
				e.m_stan		= 0;
				e.SetForceActMotionState( ACT_MOTION_EN_STATE.DOWN );
			} else {
				e.m_exist 		= ACT_EXIST.END;
				e.m_hp			= 0;
				e.m_state		= ACT_ENEMY_STATE.NOW;
			}
		}
	}
	/// <summary>
	/// Forces every calculating enemy into the SMN_END motion after clearing its statuses, effects
	/// and stun. hp is left unchanged.
	/// </summary>
	public static void EnemyAllSmnEnd() {
		for ( int i=0;i<30;++i ) {
			CActEnemy e = m_enemy[i];
			if ( e == null || false == e.IsCalc() ) {
				continue;
			}
			e.StatusChangeAllClear();
			e.AllClearEffectPlay();
			e.m_stan		= 0;
			e.SetForceActMotionState( ACT_MOTION_EN_STATE.SMN_END );
		}
	}
	/// <summary>
	/// Picks the character nearest a screen tap and returns true when one is chosen. Players
	/// (except self), enemies and each target node of each boss are projected to the screen. A
	/// candidate counts only if its squared 2D distance to the tap is below the squared pick
	/// radius. Among those, the lowest score wins, where score is the squared distance plus the
	/// squared depth offset times TGT_Z_EVAL.
	/// </summary>
	public static bool TapScreen(Vector3 tap_screen_pos)
	{
		bool isSel = false;
		float min_val = 0.0f;
		
		if (m_camera == null) {
			return isSel;
		}
		// The previous target is saved here, because the fields are cleared before the scan and
		// restored if nothing is hit.
		CActCharaBase PrevTgtChara			= m_camera.m_target_chara;
		ACT_CHARA_TYPE PrevTgtChar_Type		= m_camera.m_target_chara_type;
		int PrevTgtCharaidx					= m_camera.m_target_chara_idx;
		
		// タップした瞬間からターゲットがまとわりつかないように
		m_camera.m_target_chara				= null;
		m_camera.m_target_chara_type		= ACT_CHARA_TYPE.NONE;
		m_camera.m_target_chara_idx			= -1;
		

		//	プレイヤー
		for ( int i=0 ; i<4 ; ++i ) {
			CActPlayer p = m_player[i];
			if ( p == null ) {
				continue;
			}
			if ( false == p.IsCalc_live() ) {
				continue;
			}
			if ( i == ActDef.m_self_id ) {
				continue;
			}
			// A player can be picked only if its next-in flag matches the self player's, so
			// players in different areas cannot target each other.
			if ( m_next_in_flag[i] != m_next_in_flag[ActDef.m_self_id] ) {
				continue;
			}
			if ( p.m_no_target_flag ) {
				continue;
			}
			
			// WorldToScreenPoint returns pixels in x and y and the distance from the camera in
			// world units in z. tmp_z measures how far that depth is from the camera's set
			// distance.
			Vector3 scr = Camera.main.WorldToScreenPoint( p.GetNodePos( ACT_NODE.HARA ) );
			float tmp_x = scr.x - tap_screen_pos.x;
			float tmp_y = scr.y - tap_screen_pos.y;
			float tmp_z = scr.z - m_camera.m_data.dist;
			float dist = tmp_x*tmp_x+tmp_y*tmp_y;
			
			// The pick radius grows with depth and never drops below TGT_MIN_RADIUS. With a radius
			// of 50, a tap 30 px across and 40 px up gives a squared distance of 2500, which is
			// not below 2500, so it misses.
			float cTARGET = CTLPRM.TGT_BASE_RADIUS + CTLPRM.TGT_ADD_RADIUS_RATE * scr.z;
			if ( cTARGET < CTLPRM.TGT_MIN_RADIUS ){
				cTARGET = CTLPRM.TGT_MIN_RADIUS;
			}
			float dist_okoshi = cTARGET*cTARGET;
			
			if ( dist < dist_okoshi ) {
				float val = dist + tmp_z*tmp_z * (CTLPRM.TGT_Z_EVAL);
				// min_val starts at 0, so the null check makes the first hit win regardless of its
				// score. A later hit replaces it only with a strictly lower score, so on a tie the
				// earlier scan order wins: players, then enemies, then bosses.
				if ( m_camera.m_target_chara == null || min_val > val ) {
					min_val							= val;
					m_camera.m_target_chara			= p;
					m_camera.m_target_chara_idx		= i;
					m_camera.m_target_chara_type	= ACT_CHARA_TYPE.PLAYER;
					m_camera.m_target_chara_node	= ACT_NODE.HARA;
					m_ui.m_target_node = ACT_NODE.HARA;
				}
			}
		}
		//	エネミー
		for ( int i=0 ; i<30 ; ++i ) {
			CActEnemy e = m_enemy[i];
			if ( e == null ) {
				continue;
			}
			if ( false == e.IsCalc_live() ) {
				continue;
			}
			if ( false == m_next_in_flag[ActDef.m_self_id] ) {
				continue;
			}
			if ( e.m_no_target_flag ) {
				continue;
			}
			
			Vector3 scr = Camera.main.WorldToScreenPoint( e.GetNodePos( ACT_NODE.HARA ) );
			float tmp_x = scr.x - tap_screen_pos.x;
			float tmp_y = scr.y - tap_screen_pos.y;
			float tmp_z = scr.z - m_camera.m_data.dist;
			float dist = tmp_x*tmp_x+tmp_y*tmp_y;
			
			float cTARGET = CTLPRM.TGT_BASE_RADIUS + CTLPRM.TGT_ADD_RADIUS_RATE * scr.z;
			if ( cTARGET < CTLPRM.TGT_MIN_RADIUS ){
				cTARGET = CTLPRM.TGT_MIN_RADIUS;
			}
			float dist_okoshi = cTARGET*cTARGET;
			
			if ( dist < dist_okoshi ) {
				float val = dist + tmp_z*tmp_z * (CTLPRM.TGT_Z_EVAL);
				if ( m_camera.m_target_chara == null || min_val > val ) {
					min_val							= val;
					m_camera.m_target_chara			= e;
					m_camera.m_target_chara_idx		= i;
					m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY;
					m_camera.m_target_chara_node	= ACT_NODE.HARA;
					m_ui.m_target_node = ACT_NODE.HARA;
				}
			}
		}
		//	ボス
		for ( int i=0 ; i<5 ; ++i ) {
			CActEnemyBoss e = m_boss[i];
			if ( e == null ) {
				continue;
			}
			if ( false == e.IsCalc_live() ) {
				continue;
			}
			if ( false == m_next_in_flag[ActDef.m_self_id] ) {
				continue;
			}
			if ( e.m_no_target_flag ) {
				continue;
			}

			// Each non-NONE node in the boss job's target_node list is a separate candidate. The
			// winning node is stored as the camera and UI target node.
			ActEnemyBossData	data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_boss[i].m_job );
			for ( int j=0;j<CActCharaBase.ACT_TARGET_NODE_MAX;++j ) {
				ACT_NODE target = data.target_node[j];
				if ( target == ACT_NODE.NONE ) {
					continue;
				}
				Vector3 scr = Camera.main.WorldToScreenPoint( e.GetNodePos( target ) );
				float tmp_x = scr.x - tap_screen_pos.x;
				float tmp_y = scr.y - tap_screen_pos.y;
				float tmp_z = scr.z - m_camera.m_data.dist;
				float dist = tmp_x*tmp_x+tmp_y*tmp_y;
				
				float cTARGET = CTLPRM.TGT_BASE_RADIUS + CTLPRM.TGT_ADD_RADIUS_RATE * scr.z;
				if ( cTARGET < CTLPRM.TGT_MIN_RADIUS ){
					cTARGET = CTLPRM.TGT_MIN_RADIUS;
				}
				float dist_okoshi = cTARGET*cTARGET;
				
				if ( dist < dist_okoshi ) {
					float val = dist + tmp_z*tmp_z * (CTLPRM.TGT_Z_EVAL);
					if ( m_camera.m_target_chara == null || min_val > val ) {
						min_val							= val;
						m_camera.m_target_chara			= e;
						m_camera.m_target_chara_idx		= i;
						m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY_BOSS;
						m_camera.m_target_chara_node	= target;
						m_ui.m_target_node = target;
					}
				}
				
			}
		}
		
		// An enemy or boss pick is remembered as the self player's last enemy. A player pick
		// clears that record.
		if ( m_camera.m_target_chara != null ) {
			if ( m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY
				|| m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS
			) {
				m_player[ActDef.m_self_id].m_last_en_idx = m_camera.m_target_chara_idx;
				m_player[ActDef.m_self_id].m_last_ch_type = m_camera.m_target_chara_type;
				isSel = true;
			} else if ( m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER ) {
				m_player[ActDef.m_self_id].m_last_en_idx = -1;
				m_player[ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;
				isSel = true;
			}
			// The camera switches to next_id only when it is not already in a TARGET_LOCK,
			// TARGET_KOTEI, MOTION or TARGET type.
			if ( m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET
			) {
				m_camera.SetForceCamera( m_camera.m_tgt_data.next_id, Vector3.zero, 0.0f );
			}
			
		} else {
			// タップで画面内に何もいなければいきなりターゲット解除しない
			m_camera.m_target_chara				= PrevTgtChara;
			m_camera.m_target_chara_type		= PrevTgtChar_Type;
			m_camera.m_target_chara_idx			= PrevTgtCharaidx;
		}
		
		return isSel;
	}
	
	/// <summary>
	/// Clears the camera's target character, type and index. The target node, m_ui.m_target_node
	/// and the self player's last-enemy fields are left as they are.
	/// </summary>
	public static void ResetTarget()
	{
		m_camera.m_target_chara				= null;
		m_camera.m_target_chara_type		= ACT_CHARA_TYPE.NONE;
		m_camera.m_target_chara_idx			= -1;
	}
	
	//==============================================
	//
	//	カメラをプレイヤーの向いている方向に合わせる
	//
	public static void SetCameraFront(){
		// Skipped while the camera is in TARGET_LOCK or TARGET_KOTEI.
		if ( m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK && m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI ) {
			m_camera.SetForceAngleCameraPos( m_player[ActDef.m_self_id].m_rot_y );
		}
	}
	
	//==============================================
	//
	//	距離が一番近いターゲットにする
	//
	public static void SetAutoTarget()
	{
		// Targets the enemy or boss nearest the self player on the XZ plane; height is ignored.
		// Players are never candidates. The previous target is cleared first, so if no candidate
		// qualifies the camera is left with no target.
		if ( m_camera == null ) {
			return;
		}
		float min_val												=	0.0f;
		m_camera.m_target_chara										=	null;
		m_camera.m_target_chara_idx									=	-1;
		m_camera.m_target_chara_type								=	ACT_CHARA_TYPE.NONE;
		for ( int i=0 ; i<30 ; ++i ) {
			CActEnemy e = m_enemy[i];
			if ( e == null ) {
				continue;
			}
			if ( false == e.IsCalc_live() ) {
				continue;
			}
			if ( false == m_next_in_flag[ActDef.m_self_id] ) {
				continue;
			}
			if ( e.m_no_target_flag ) {
				continue;
			}
			
			float tmp_x = e.m_model.m_pos.x - m_player[ActDef.m_self_id].m_model.m_pos.x;
			float tmp_z = e.m_model.m_pos.z - m_player[ActDef.m_self_id].m_model.m_pos.z;
			// Squared XZ distance: an enemy 3 across and 4 along is 25, and a boss 1 and 1 away is
			// 2. The boss wins because it is checked later and 2 < 25.
			float val = tmp_x*tmp_x+tmp_z*tmp_z;
			// A target index of -1 means nothing has been chosen yet. That lets the first
			// candidate in beat the initial min_val of 0.
			if ( min_val > val || m_camera.m_target_chara_idx == -1 ) {
				min_val							= val;
				m_camera.m_target_chara			= e;
				m_camera.m_target_chara_idx		= i;
				m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY;
				m_camera.m_target_chara_node	= ACT_NODE.HARA;
				m_ui.m_target_node = ACT_NODE.HARA;
			}
		}
		for ( int i=0 ; i<5 ; ++i ) {
			CActEnemyBoss e = m_boss[i];
			if ( e == null ) {
				continue;
			}
			if ( false == e.IsCalc_live() ) {
				continue;
			}
			if ( false == m_next_in_flag[ActDef.m_self_id] ) {
				continue;
			}
			if ( e.m_no_target_flag ) {
				continue;
			}
			
			float tmp_x = e.m_model.m_pos.x - m_player[ActDef.m_self_id].m_model.m_pos.x;
			float tmp_z = e.m_model.m_pos.z - m_player[ActDef.m_self_id].m_model.m_pos.z;
			float val = tmp_x*tmp_x+tmp_z*tmp_z;
			if ( min_val > val || m_camera.m_target_chara_idx == -1 ) {
				
				// For a boss, the target node is the first entry of its job's target_node list.
				// DEBUG_BREAK fires if that entry is NONE.
				ActEnemyBossData	data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_boss[i].m_job );
				
				min_val							= val;
				m_camera.m_target_chara			= e;
				m_camera.m_target_chara_idx		= i;
				m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY_BOSS;
				m_camera.m_target_chara_node	= data.target_node[0];
				m_ui.m_target_node = data.target_node[0];
				if ( data.target_node[0] == ACT_NODE.NONE ) {
					ActDef.DEBUG_BREAK();
				}
			}
		}
		if ( m_camera.m_target_chara != null ) {
			if ( m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY
				|| m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS
			) {
				m_player[ActDef.m_self_id].m_last_en_idx = m_camera.m_target_chara_idx;
				m_player[ActDef.m_self_id].m_last_ch_type = m_camera.m_target_chara_type;
			} else if ( m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER ) {
				m_player[ActDef.m_self_id].m_last_en_idx = -1;
				m_player[ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;
			}

			if ( m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET
			) {
				m_camera.SetForceCamera( m_camera.m_tgt_data.next_id, Vector3.zero, 0.0f );
			}
		}
	}


	//	SetAutoTargetInScreen
	public static void SetAutoTargetInScreen()
	{
		if ( m_camera == null ) {
			return;
		}
		// Moves the target to the next enemy or boss in a fixed order, for cycling targets. The
		// order key is type*100 + index*10 + node, with bosses using 200 in place of type*100. The
		// key keeps that order only while node values stay below 10.
		ACT_CHARA_TYPE pre_tgt_type = m_camera.m_target_chara_type;
		int pre_tgt_idx = m_camera.m_target_chara_idx;
		ACT_NODE pre_tgt_node = m_camera.m_target_chara_node;

		// PREターゲットがエネミーの場合は、別種のエネミーに切り替える
		// プレイヤーの場合はエネミーに切り替える
		ACT_CHARA_TYPE set_tgt_type = ACT_CHARA_TYPE.NONE;
		int set_tgt_idx = -1;
		ACT_NODE set_tgt_node = ACT_NODE.NONE;

		// With no previous target, or a player target, the previous key is 0. Any candidate with a
		// positive key can then be taken.
		int pre_tgt_priority = 0;
		bool isNullPreTgt = false;
		// When the previous target is a player, enemies are not screen-filtered. Bosses are always
		// screen-filtered.
		if ( pre_tgt_type == ACT_CHARA_TYPE.PLAYER ) {
			isNullPreTgt = true;
		}
		if ( pre_tgt_type != ACT_CHARA_TYPE.NONE && pre_tgt_type != ACT_CHARA_TYPE.PLAYER ) {
			pre_tgt_priority = ( (int)pre_tgt_type * 100 + pre_tgt_idx * 10 + (int)pre_tgt_node );
		}

		bool isSet = false;

		// エネミー
		for ( int i=0 ; i<30 ; ++i ) {
			CActEnemy e = m_enemy[i];
			if ( e == null ) {
				continue;
			}
			if ( false == e.IsCalc_live() ) {
				continue;
			}
			if ( false == m_next_in_flag[ActDef.m_self_id] ) {
				continue;
			}
			if ( e.m_no_target_flag ) {
				continue;
			}

			// エネミー描画されてないやつは、ターゲット候補じゃない
			if ( isNullPreTgt == false && m_ui.IsInScreen( e.m_model.m_pos ) == false ) {
				continue;
			}
			// このエネミーがあったら、ターゲット自身が最弱確定なので、終了処理へ
			if ( set_tgt_type == ACT_CHARA_TYPE.NONE ) {
				set_tgt_type = ACT_CHARA_TYPE.ENEMY;
				set_tgt_idx = i;
			}
			// ターゲット自身なんかは比較しない
			if ( pre_tgt_type == ACT_CHARA_TYPE.ENEMY && pre_tgt_idx == i ) {
				continue;
			}
			// Enemy keys leave out the node. Enemy 3 keys to ENEMY*100 + 30.
			int pri = (int)ACT_CHARA_TYPE.ENEMY * 100 + i * 10;
			// プリオリティが上のものを発見したので設定して終了
			if ( pre_tgt_priority < pri && isSet == false ) {
				m_camera.m_target_chara			= e;
				m_camera.m_target_chara_idx		= i;
				m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY;
				m_camera.m_target_chara_node	= ACT_NODE.HARA;
				m_ui.m_target_node = ACT_NODE.HARA;
				isSet = true;
				break;
			}
		}
		// bossはnodeがあるので、特別
		for ( int i=0 ; i<5 ; ++i ) {
			CActEnemyBoss e = m_boss[i];
			if ( e == null ) {
				continue;
			}
			if ( false == e.IsCalc_live() ) {
				continue;
			}
			if ( false == m_next_in_flag[ActDef.m_self_id] ) {
				continue;
			}
			if ( e.m_no_target_flag ) {
				continue;
			}
			// エネミー描画されてないやつは、ターゲット候補じゃない
			if ( m_ui.IsInScreen( e.m_model.m_pos ) == false ) {
				continue;
			}

			ActEnemyBossData	data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_boss[i].m_job );
			for ( int j=0;j<CActCharaBase.ACT_TARGET_NODE_MAX;++j ) {
				ACT_NODE target = data.target_node[j];
				if ( target == ACT_NODE.NONE ) {
					continue;
				}
				// このボスのノードがあったら、ターゲット自身か、最弱確定なので、終了処理へ
				if ( set_tgt_type == ACT_CHARA_TYPE.NONE ) {
					set_tgt_type = ACT_CHARA_TYPE.ENEMY_BOSS;
					set_tgt_idx = i;
					set_tgt_node = target;
				}
				// ターゲット自身なんかは比較しない
				if ( pre_tgt_type == ACT_CHARA_TYPE.ENEMY_BOSS && pre_tgt_idx == i && (int)pre_tgt_node == (int)target ) {
					continue;
				}

				// Boss 1 with node value n keys to 210 + n, so its later nodes come before boss
				// 2's.
				int pri = 200 + i * 10 + (int)target;
				// プリオリティが上のものを発見したので設定して終了
				if ( pre_tgt_priority < pri && isSet == false ) {
					m_camera.m_target_chara			= e;
					m_camera.m_target_chara_idx		= i;
					m_camera.m_target_chara_node	= target;
					m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY_BOSS;
					m_ui.m_target_node = target;

					isSet = true;
					break;
				}
			}
			// 抜ける
			if ( isSet ) {
				break;
			}
		}
		// 設定できなかった場合は、最初に立ったフラグで設定する
		if ( isSet == false && set_tgt_idx != -1 ) {
			// When no candidate ranks higher, the first visible candidate is taken, which wraps
			// the cycle back to the start. If there are no candidates at all, the target is left
			// as it was.
			if ( set_tgt_type == ACT_CHARA_TYPE.ENEMY ) {
				m_camera.m_target_chara			= m_enemy[set_tgt_idx];
				m_camera.m_target_chara_idx		= set_tgt_idx;
				m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY;
				m_ui.m_target_node = ACT_NODE.HARA;
			} else if ( set_tgt_type == ACT_CHARA_TYPE.ENEMY_BOSS ) {
				m_camera.m_target_chara			= m_boss[set_tgt_idx];
				m_camera.m_target_chara_idx		= set_tgt_idx;
				m_camera.m_target_chara_type	= ACT_CHARA_TYPE.ENEMY_BOSS;
				m_camera.m_target_chara_node	= set_tgt_node;
				m_ui.m_target_node = set_tgt_node;
			}
		}

		if ( m_camera.m_target_chara != null ) {
			if ( m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY || m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS ) {
				m_player[ActDef.m_self_id].m_last_en_idx = m_camera.m_target_chara_idx;
				m_player[ActDef.m_self_id].m_last_ch_type = m_camera.m_target_chara_type;
			} else if ( m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER ) {
				m_player[ActDef.m_self_id].m_last_en_idx = -1;
				m_player[ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;
			}
			
			if ( m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET
			) {
				m_camera.SetForceCamera( m_camera.m_tgt_data.next_id, Vector3.zero, 0.0f );
			}
		}
	}

	
	//==============================================
	//
	//	指定プレイヤーをターゲットにする
	//
	public static void SetTargetPlayer( int no )
	{
		// no is a UI player number that CActMainUI.GetPlayerIndex maps to a slot. -1 means no
		// player. The player must share self's next-in flag, be calculating, not be self and be
		// targetable.
		if ( m_camera == null ) {
			return;
		}
		int pidx = CActMainUI.GetPlayerIndex( no );
		if ( pidx == -1 ) {
			return;
		}
		if ( m_next_in_flag[pidx] != m_next_in_flag[ActDef.m_self_id] ) {
			return;
		}
		CActPlayer p = m_player[pidx];
		if ( p != null
			&& p.IsCalc()
			&& pidx != ActDef.m_self_id
			&& p.m_no_target_flag == false
		) {
			m_ui.m_target_node = ACT_NODE.HARA;
			m_camera.m_target_chara			= p;
			m_camera.m_target_chara_idx		= pidx;
			m_camera.m_target_chara_type	= ACT_CHARA_TYPE.PLAYER;
		}
		
		// This runs whenever any target is set, including an earlier one kept when the chosen
		// player fails the checks. In that case the last-enemy record is still cleared.
		if ( m_camera.m_target_chara != null ) {
			m_player[ActDef.m_self_id].m_last_en_idx = -1;
			m_player[ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;
			
			if ( m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION
				&& m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET
			) {
				m_camera.SetForceCamera( m_camera.m_tgt_data.next_id, Vector3.zero, 0.0f );
			}
			
		}
		
	}


	//	宝箱当たり
	public static void ColiTreBox(int pl_idx, int floor_no, int floor_idx, int uniq_id, int idx)
	{
		// Sends a treasure box pickup on behalf of pl_idx with unique_id 10, applies it locally,
		// then reports the box to the server unless in no-server mode. floor_idx and idx are cut
		// to bytes, so 300 becomes 44. uniq_id and floor_no go only to the server call.
		ActEventBase ev_base = new ActEventBase();
		ev_base.id					= ACT_EVENT.TAKARA_GET;
		ev_base.flag				= ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id		= pl_idx;
		ev_base.unique_id			= 10;
		
		int size = CActEventMgr.s_act_event_size_tbl[(int)ev_base.id];
		IntPtr data = Marshal.AllocHGlobal( size );
		
		ActEvent_TAKARA_GET	p_data = new ActEvent_TAKARA_GET();
		p_data.takara_idx	= (byte)floor_idx;
		p_data.idx			= (byte)idx;
		
		Marshal.StructureToPtr( p_data, data, false );
		CActEventMgr.PushEvent( ev_base, data );
		
		if (IntPtr.Zero != data) {
			Marshal.FreeHGlobal( data );
		}
		Event_TAKARA_GET(ev_base, p_data);
		
		if ( !ActDef.act_load_param.no_server_mode ){
			NetActMng.GetTreasureBox( uniq_id, floor_no, floor_idx);
		}
	}
	//
	//	回復石当たり
	public static void ColiHealStone(int pl_idx, int floor_no, int floor_idx, int idx)
	{
		// Sends a heal stone pickup the same way, applies it locally, then spawns a fly object at
		// the player's position and facing. The spawn runs whether or not Event_HEAL_STONE_GET
		// still found the stone active.
		ActEventBase ev_base = new ActEventBase();
		ev_base.id					= ACT_EVENT.HEAL_STONE_GET;
		ev_base.flag				= ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id		= pl_idx;
		ev_base.unique_id			= 10;
		
		int size = CActEventMgr.s_act_event_size_tbl[(int)ev_base.id];
		IntPtr data = Marshal.AllocHGlobal( size );
		
		ActEvent_HEAL_STONE_GET	p_data = new ActEvent_HEAL_STONE_GET();
		p_data.heal_stone_idx	= (byte)floor_idx;
		p_data.idx			= (byte)idx;
		
		Marshal.StructureToPtr( p_data, data, false );
		CActEventMgr.PushEvent( ev_base, data );
		
		if (IntPtr.Zero != data) {
			Marshal.FreeHGlobal( data );
		}
		Event_HEAL_STONE_GET(ev_base, p_data);

		// プレイヤーなら　回復　
		int		fly_oya_idx			= -1;
		ACT_CHARA_TYPE	fly_shoot_type		= ACT_CHARA_TYPE.PLAYER;
		// m_attack_uniq is incremented before it is passed, so each spawn from this player carries
		// a new value.
		m_player[pl_idx].m_attack_uniq ++;
		CActFlyManager.SetFlyData(ACT_CHARA_TYPE.PLAYER, pl_idx, fly_shoot_type, fly_oya_idx, 122, m_player[pl_idx].m_model.m_pos, m_player[pl_idx].m_rot_y, 503, m_player[pl_idx].m_attack_uniq, CActFlyManager.ACT_FLY_MOT_ALL_OK, -1, ACT_PL_SKILL.NONE );
	}
	
	/// <summary>
	/// Opens treasure box data.idx once. m_flag marks an unopened box and is cleared first, so a
	/// second event for the same index does nothing. The box is hidden, an open effect and sound
	/// play one unit above it, item_count rises by one, and the UI count and box-type effect are
	/// refreshed. data.idx is a byte, so only the upper bound can fail.
	/// </summary>
	public static void Event_TAKARA_GET(ActEventBase ev_base, ActEvent_TAKARA_GET data)
	{
		if ( data.idx < 0 || data.idx >= m_stage.m_trebox.Length ) {
			return;
		}
		// 一度あたったら開かないように
		if ( m_stage.m_trebox[data.idx].m_flag ) {
			m_stage.m_trebox[data.idx].m_flag = false;
			m_stage.m_trebox[data.idx].m_model.m_mdl.SetActive( false );
			
			Vector3 pos = m_stage.m_trebox[data.idx].m_model.m_mdl.transform.position;
			pos.y += 1;
			CEffectManager.SetEffectOneshot(ACT_EFFECT.EF_TREASURE_OPEN, pos, 0);
			
			ActDef.SOUND_PlaySE( ACT_SE_ID.SE_053, pos );
			
			// 確定で取得一個増やす
			ActDef.act_result_param.item_count ++;
			m_ui.RecalcDrawTakaraNum();
			
			m_ui.SetTresureEffect(m_stage.m_trebox[data.idx].m_type);
		}
	}
	
	/// <summary>
	/// Takes heal stone data.idx once, in the same way as a treasure box. It also raises
	/// item_count, but it makes no UI count refresh or type effect call.
	/// </summary>
	public static void Event_HEAL_STONE_GET(ActEventBase ev_base, ActEvent_HEAL_STONE_GET data)
	{
		if ( data.idx < 0 || data.idx >= m_stage.m_heal_stone.Length ) {
			return;
		}
		// 一度あたったら開かないように
		if ( m_stage.m_heal_stone[data.idx].m_flag ) {
			m_stage.m_heal_stone[data.idx].m_flag = false;
			m_stage.m_heal_stone[data.idx].m_model.m_mdl.SetActive( false );
			
			Vector3 pos = m_stage.m_heal_stone[data.idx].m_model.m_mdl.transform.position;
			pos.y += 1;
			CEffectManager.SetEffectOneshot(ACT_EFFECT.EF_TREASURE_OPEN, pos, 0);
			
			ActDef.SOUND_PlaySE( ACT_SE_ID.SE_057, pos );
			
			// 確定で取得一個増やす
			ActDef.act_result_param.item_count ++;
		}
	}
}
