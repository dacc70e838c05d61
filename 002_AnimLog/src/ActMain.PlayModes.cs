/*
 * Drives the floor-to-floor flow of a tower run. Each mode has Init_ and Exec_ handlers, and
 * ChangeMode switches between them; the file also holds the load and release coroutines. In PLAY,
 * once the stage is cleared and every active player's m_next_in_flag is set, the run goes to
 * TOWER_CLEAR_WAIT on the last floor. On any other floor it goes through DOOR_OPEN_OUT,
 * DOOR_OPEN_IN, then either the door camera performance or STAGE_FADE_OUT, then RELEASE_STAGE,
 * which advances m_stage_set.m_kaisou and requests LOAD_STAGE. A client still in PREV_KAISOU when
 * DOOR_IN_OPEN arrives either joins the entry performance or jumps to RELEASE_STAGE; in the second
 * case PLAY finishes the move later through the m_next_in_state sub-states. Network notifications
 * share one pattern: marshal the event struct into an unmanaged buffer sized by
 * s_act_event_size_tbl, push it, free it, and usually apply the same event locally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class ActMain : MonoBehaviour
{
	//============================================================
	//	PLAY
	//============================================================
	private static void	Exec_PLAY(){

		// 終了ボタン
		if( ActDef.m_exit_button_flag ){
			// The exit button wins over every other check and sends the run to FADE_OUT, which
			// leads on to RELEASE.
			ChangeMode(ACT_MODE.FADE_OUT);

		}else if( m_stage.IsClearStage() && m_next_in_flag[ActDef.m_self_id] && m_next_in_state == ACT_NEXT_IN_STATE.OK ){
			// 全員が準備完了したら次の階に行けるよ！

			bool ok_flag = true;
			// 一緒に行く人達が次の階への準備が出来ているかをチェック
			for( int i = 0; i < 4; ++i ){
				// A slot counts only when it holds a player and IsCalc() is true, so empty or
				// inactive slots never block. Example: slots 0 and 2 active with flags true and
				// false gives ok_flag false, so nothing happens this frame and the check repeats
				// on the next one.
				if( m_player[i] != null && m_player[i].IsCalc() && !m_next_in_flag[i] ){
					// 準備出来ていない人がいた
					ok_flag = false;
				}
			}

			if( ok_flag ){
				// 全員準備出来ていたので、次の階に進む

				foreach( CActPlayer player in m_player ){
					// Status effects are cleared and bad status is disabled on every existing
					// player before the floor is left; Event_DOOR_IN_OPEN turns isValidBadStatus
					// back on for the local player in the entry-performance case.
					if(player == null){
						continue;
					}

					player.StatusChangeDownClear();
					player.isValidBadStatus = false;
				}

				// m_kaisou is a zero-based floor index into tower_data.stage_id, so the last floor
				// is Length-1. With five stages, index 4 leads to TOWER_CLEAR_WAIT and indexes 0
				// to 3 lead to DOOR_OPEN_OUT.
				ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
				// 現在のステージが最終階かチェック
				if( m_stage_set.m_kaisou == (tower_data.stage_id.Length-1) ){
					// 最終階のため、ステージクリア演出へ
					ChangeMode(ACT_MODE.TOWER_CLEAR_WAIT);
				
				}else{
					// 最終階ではないので、扉を開ける演出へ
					ChangeMode(ACT_MODE.DOOR_OPEN_OUT);
				}

			}

		}else if( m_next_in_state != ACT_NEXT_IN_STATE.OK ){
			// 次の階へ進むための演出中
			int cur_kaisou = m_stage_set.m_kaisou-1;
			// cur_kaisou is the floor before m_kaisou, whose entry door this branch watches. On
			// floor 0 it is -1 and the frame does nothing.
			if( cur_kaisou < 0 ){
				return;
			}

			if( m_next_in_state == ACT_NEXT_IN_STATE.PREV_KAISOU
					|| m_next_in_state == ACT_NEXT_IN_STATE.PREV_KAISOU_EVENT_END ){

				bool out_end_flag = false;

				// 一定時間後に強制的に外への扉が開く処理
				m_force_next_timer += Time.deltaTime;
				// The door counts as open after ACT_FORCE_NEXT_TIME seconds of accumulated frame
				// time, even if nothing else opens it. m_force_next_timer is reset only when the
				// door opens, so the wait is not restarted by other frames.
				if( m_force_next_timer >= ACT_FORCE_NEXT_TIME ){
					// 外への扉が開く
					out_end_flag = true;
				}

				// 外への扉の状態を判定
				if( m_stage_door_set.m_DoorInObject[cur_kaisou] != null ){
					// The previous floor's entry door also counts as open as soon as the
					// MonoBehaviour that GetComponent returns on it is enabled.
					MonoBehaviour cur_comp = m_stage_door_set.m_DoorInObject[cur_kaisou].GetComponent<MonoBehaviour>();
					if( cur_comp ){
						if( cur_comp.enabled ){
							out_end_flag = true;
						}
					}
				}

				if( out_end_flag ){
					m_force_next_timer = 0;

					// A one-second black-out starts together with the SE, and the local player is
					// locked in place. The FADE_OUT sub-state then waits the same one second
					// before teleporting.
					FadeManager.SetBlack();
					FadeManager.BlackOut(1.0f);
					ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_271);
					m_next_in_state = ACT_NEXT_IN_STATE.FADE_OUT;
					m_next_in_fade_time = 0;
					m_force_move_lock_pl[ActDef.m_self_id] = true;
				}

			}else if( m_next_in_state == ACT_NEXT_IN_STATE.FADE_OUT ){
				// フェードアウト中

				m_next_in_fade_time += Time.deltaTime;
				if( m_next_in_fade_time >= 1.0f ){
					// Placement comes from the stage at the current m_kaisou, and the local
					// player's slot in place_data.player selects the spawn point.
					ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
					ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );
					ActPlacementData place_data = ActLoadData.GetActPlacementData( stage_data.placement_id );

					if( m_player[ActDef.m_self_id] != null ){
						ActPlacePlayer pl_place = place_data.player[ActDef.m_self_id];
						m_player[ActDef.m_self_id].m_model.m_pos.Set( pl_place.x, pl_place.y, pl_place.z );
						m_player[ActDef.m_self_id].m_rot_y = pl_place.ang;
						m_player[ActDef.m_self_id].m_tgt_rot_y = pl_place.ang;

						// 入室位置や回転が変わっているので、ステージが開放された時と今の位置や回転が違うか一応反映
						m_player[ActDef.m_self_id].m_model.m_mdl.transform.position = m_player[ActDef.m_self_id].m_model.m_pos;
						// Model yaw is the placement angle plus 180 degrees. For example, an ang
						// of 90 gives a transform rotation of 270 around Y, while m_rot_y and
						// m_tgt_rot_y keep the raw 90.
						m_player[ActDef.m_self_id].m_model.m_mdl.transform.rotation = Quaternion.Euler( 0, 180+pl_place.ang, 0);

						// 位置を送信する
						ActEventBase set_pos_ev = new ActEventBase();
						set_pos_ev.id = ACT_EVENT.SET_POS;
						set_pos_ev.flag = ACT_EVENT_FLAG.SEND;
						set_pos_ev.send_player_id = ActDef.act_load_param.self_id;
						// The payload size is taken from the event-size table, indexed by the
						// event id's byte value, so that table entry must be at least as large as
						// the marshalled ActEvent_SET_POS that StructureToPtr writes.
						int set_pos_ev_size = CActEventMgr.s_act_event_size_tbl[( int )(byte)set_pos_ev.id];
						IntPtr set_pos_ev_data_ptr = Marshal.AllocHGlobal(set_pos_ev_size);
						ActEvent_SET_POS set_pos_ev_data = new ActEvent_SET_POS();
						{
							set_pos_ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
							set_pos_ev_data.chara_idx = ActDef.act_load_param.self_id;
							set_pos_ev_data.pos.Set( pl_place.x, pl_place.y, pl_place.z );
							set_pos_ev_data.rot_y = pl_place.ang;
						}
						// fDeleteOld is false because the buffer was just allocated and holds no
						// earlier structure to release.
						Marshal.StructureToPtr( set_pos_ev_data, set_pos_ev_data_ptr, false );
						CActEventMgr.PushEvent( set_pos_ev, set_pos_ev_data_ptr );
						// The buffer is freed right after PushEvent returns, so PushEvent is the
						// only code that may read through this pointer.
						if (IntPtr.Zero != set_pos_ev_data_ptr) {
							Marshal.FreeHGlobal(set_pos_ev_data_ptr);
						}
						// The pushed event goes out to the other players; calling Event_SET_POS
						// directly applies the same position to this client's copy.
						Event_SET_POS(set_pos_ev, set_pos_ev_data);


						// 初期位置にきた事を送信する
						ActEventBase next_in_ev = new ActEventBase();
						next_in_ev.id = ACT_EVENT.NEXT_IN;
						next_in_ev.flag = ACT_EVENT_FLAG.SEND;
						next_in_ev.send_player_id = ActDef.act_load_param.self_id;
						int next_in_ev_size = CActEventMgr.s_act_event_size_tbl[( int )(byte)next_in_ev.id];
						IntPtr next_in_ev_data_ptr = Marshal.AllocHGlobal(next_in_ev_size);
						ActEvent_NEXT_IN next_in_ev_data = new ActEvent_NEXT_IN();
						{
							next_in_ev_data.chara_idx = ActDef.act_load_param.self_id;
						}
						Marshal.StructureToPtr( next_in_ev_data, next_in_ev_data_ptr, false );
						CActEventMgr.PushEvent( next_in_ev, next_in_ev_data_ptr );
						if (IntPtr.Zero != next_in_ev_data_ptr) {
							Marshal.FreeHGlobal(next_in_ev_data_ptr);
						}
						// NEXT_IN is applied locally as well, so this client's own state matches
						// what it has just sent.
						Event_NEXT_IN(next_in_ev, next_in_ev_data);
					}
					// The camera is turned to the player's new facing and updated once, so it is
					// already aimed before the screen fades back in.
					m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
					m_camera.SetForceAngleCameraPos(m_camera.m_add_ang_y);
					m_camera.Exec(1);

					m_next_in_state = ACT_NEXT_IN_STATE.FADE_IN;
					m_next_in_fade_time = 0;
					// Movement unlocks while the screen is still black; the FADE_IN sub-state
					// waits 0.2 s before the fade lifts.
					m_force_move_lock_pl[ActDef.m_self_id] = false;

					// 上の階と下の階のステージを表示するのは負荷がかかるので、消しておく
					m_stage.SetNoUseFloor(m_stage_set.GetTowerID(), m_stage_set.m_kaisou);
				}

			}else if( m_next_in_state == ACT_NEXT_IN_STATE.FADE_IN ){
				// フェードイン中

				m_next_in_fade_time += Time.deltaTime;
				// After 0.2 s a 0.2-second black-in starts and the state returns to OK, which lets
				// the clear check at the top of Exec_PLAY run again.
				if( m_next_in_fade_time >= 0.2f ){
					FadeManager.SetBlack();
					FadeManager.BlackIn(0.2f);
					m_next_in_state = ACT_NEXT_IN_STATE.OK;
					m_next_in_fade_time = 0;
				}
			}
		}
	}

	//============================================================
	//	Init_DOOR_OPEN_OUT
	//============================================================
	private static void Init_DOOR_OPEN_OUT(){
		// PREV_KAISOU marks this client as still on the old floor. It is the only state that
		// Event_DOOR_IN_OPEN reacts to.
		m_next_in_state = ACT_NEXT_IN_STATE.PREV_KAISOU;

		for( int i = 0; i < 4; ++i ){
			// The ready flags of all four slots are reset, so the next floor's clear check starts
			// with nobody ready.
			m_next_in_flag[i] = false;
			if( m_player[i] != null && m_player[i].IsCalc() ){
				m_player[i].StageClearInit();
			}
		}

		// An object named SignFloorClear must exist in the scene, because the Find result is
		// dereferenced directly; the check below only covers a missing SignAnimationScript.
		SignAnimationScript sign = GameObject.Find("SignFloorClear").GetComponent<SignAnimationScript>();
		if( sign ){
			sign.Play();
		}

		// BGM drops to 0.2 and m_bgm_volume_timer is set to 2.5 while the JIN_004 jingle plays.
		m_bgm_volume	= 0.2f;
		BGMManager.SetVolume( m_bgm_volume );
		m_bgm_volume_timer = 2.5f;

		ActDef.SOUND_PlaySE_NoPos( ACT_SE_ID.JIN_004 );
	}

	//============================================================
	//	Exec_DOOR_OPEN_OUT
	//============================================================
	private static void Exec_DOOR_OPEN_OUT(){
		// 終了ボタン
		if( ActDef.m_exit_button_flag ){
			ChangeMode( ACT_MODE.FADE_OUT );
		}
		
		// カメラ移動
		if( m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou] != null ){
			// When the current floor's exit door has a MonoBehaviour, it is enabled and the mode
			// moves on to DOOR_OPEN_IN at once.
			MonoBehaviour cur_comp = m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou].GetComponent<MonoBehaviour>();

				
			if( cur_comp ){
				cur_comp.enabled = true;
				ChangeMode( ACT_MODE.DOOR_OPEN_IN );
			}
			// The camera aims at the floor's eye-position object when there is one, and otherwise
			// at the exit door itself, over 2 s. Clearing the character target leaves the door
			// transform as the camera's only target.
			if( m_stage.m_stage_eye_pos_obj[m_stage_set.m_kaisou] != null ){
				m_camera.m_targetDoorTransform = m_stage.m_stage_eye_pos_obj[m_stage_set.m_kaisou].transform;
				m_camera.m_targetDoorTime = 2.0f;
				m_camera.m_target_chara = null;
				m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
				m_camera.m_target_chara_idx = -1;
			}else if( m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou] != null ){
				m_camera.m_targetDoorTransform = m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou].transform;
				m_camera.m_targetDoorTime = 2.0f;
				m_camera.m_target_chara = null;
				m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
				m_camera.m_target_chara_idx = -1;
			}

		}

	}

	//============================================================
	//	Init_DOOR_OPEN_IN
	//============================================================
	private static void Init_DOOR_OPEN_IN(){
		
	}

	/// <summary>
	/// Acts only while this client is in PREV_KAISOU. Once it reaches OK, for example after sending
	/// its own notification in Exec_DOOR_OPEN_IN, later notifications are ignored. m_kaisou has not
	/// been advanced yet here, so stage_data is the floor being left.
	/// </summary>
	public static void Event_DOOR_IN_OPEN(ActEventBase ev_base,  ActEvent_DOOR_IN_OPEN data){
		if( m_next_in_state == ACT_NEXT_IN_STATE.PREV_KAISOU ){
			ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
			ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );

			// With enshutu equal to 1, this client joins the entry performance as ready and goes
			// to DOOR_OPEN_IN_FADE_OUT. Any other value freezes all active players and jumps to
			// RELEASE_STAGE, and Exec_PLAY then finishes the move through PREV_KAISOU_EVENT_END.
			if( (int)stage_data.enshutu == 1 ){
				// 入室演出ありなので、ここで一緒に行動中としてマーク
				m_next_in_state = ACT_NEXT_IN_STATE.OK;
				m_next_in_flag[ActDef.m_self_id] = true;
				m_player[ActDef.m_self_id].isValidBadStatus = true;
				ChangeMode(ACT_MODE.DOOR_OPEN_IN_FADE_OUT);

			}else{
				// 入室演出なし
				m_ui.SetWindowNakama( ev_base.send_player_id );

				for( int i = 0; i < 4; ++i ){
					if( m_player[i] != null && m_player[i].IsCalc() ){
						m_player[i].ExecModel(FORCE_LOCK.STOP);
					}
				}

				m_next_in_state = ACT_NEXT_IN_STATE.PREV_KAISOU_EVENT_END;
				// ステージ解放へ
				ChangeMode(ACT_MODE.RELEASE_STAGE);
			}

			// もしターゲットが入室したプレイヤーだったらターゲットを変更しておく
			if( m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER && m_camera.m_target_chara_idx == ev_base.send_player_id ){
				m_camera.m_target_chara = null;
				m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
				m_camera.m_target_chara_idx = -1;
			}
			if( m_player[ev_base.send_player_id] != null ){
				// send_player_id is used directly as an index into m_player, so it must be between
				// 0 and 3.
				m_player[ev_base.send_player_id].StatusChangeAllClear();
			}

			// When the local slot's m_continue_wait is 1, the dialog closes only if another active
			// player exists and at least one of them is not yet flagged ready; the loop stops at
			// the first such player. Example: slots 1 and 3 active with flags true and false gives
			// ready_lock true and ready_ok false, so the dialog closes.
			if( m_continue_wait[ActDef.m_self_id] == 1 ){
				// 次の階へ行くご褒美待ちなので、まだ行かないように準備OKが誰かきたかチェック
				bool ready_ok = true;
				bool ready_lock = false;
				for( int i = 0; i < 4; ++i ){
					if( i != ActDef.m_self_id && m_player[i] != null && m_player[i].IsCalc() ){
						ready_lock = true;
						if( m_next_in_flag[i] == false ){
							ready_ok = false;
							break;
						}
					}
				}

				// 準備OKの人がいたので、待つダイアログを閉じる
				if( ready_lock && !ready_ok ){
					CloseDialogMySecede();
				}
			}
		}
	}

	//============================================================
	//	Exec_DOOR_OPEN_IN
	//============================================================
	private static void Exec_DOOR_OPEN_IN(){
		// 終了ボタン
		if( ActDef.m_exit_button_flag ){
			ChangeMode( ACT_MODE.FADE_OUT );
		}

		// シンクロ終点判断
		if( m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou] != null ){
			// Polls every frame until the current floor's entry-door behaviour is enabled. The
			// notifications are then sent only once, because the state and the mode change right
			// after.
			MonoBehaviour cur_comp = m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou].GetComponent<MonoBehaviour>();

			if( cur_comp && cur_comp.enabled ){
				// 入室演出した事をお知らせするイベントを送信する
				ActEventBase open_ev = new ActEventBase();
				open_ev.id = ACT_EVENT.DOOR_IN_OPEN;
				open_ev.flag = ACT_EVENT_FLAG.SEND;
				open_ev.send_player_id = ActDef.act_load_param.self_id;
				int open_ev_size = CActEventMgr.s_act_event_size_tbl[( int )(byte)open_ev.id];
				IntPtr open_ev_data_ptr = Marshal.AllocHGlobal(open_ev_size);
				ActEvent_DOOR_IN_OPEN open_ev_data = new ActEvent_DOOR_IN_OPEN();
				{
					// The payload carries the floor index of the door, read before RELEASE_STAGE
					// advances it.
					open_ev_data.kaisou = m_stage_set.m_kaisou;
				}
				Marshal.StructureToPtr( open_ev_data, open_ev_data_ptr, false );
				CActEventMgr.PushEvent( open_ev, open_ev_data_ptr );
				if (IntPtr.Zero != open_ev_data_ptr) {
					Marshal.FreeHGlobal(open_ev_data_ptr);
				}

				// 入室した事をお知らせするイベントを送信する
				ActEventBase next_in_ev = new ActEventBase();
				next_in_ev.id = ACT_EVENT.NEXT_IN;
				next_in_ev.flag = ACT_EVENT_FLAG.SEND;
				next_in_ev.send_player_id = ActDef.act_load_param.self_id;
				int next_in_ev_size = CActEventMgr.s_act_event_size_tbl[( int )(byte)next_in_ev.id];
				IntPtr next_in_ev_data_ptr = Marshal.AllocHGlobal(next_in_ev_size);
				ActEvent_NEXT_IN next_in_ev_data = new ActEvent_NEXT_IN();
				{
					next_in_ev_data.chara_idx = ActDef.act_load_param.self_id;
				}
				Marshal.StructureToPtr( next_in_ev_data, next_in_ev_data_ptr, false );
				CActEventMgr.PushEvent( next_in_ev, next_in_ev_data_ptr );
				if (IntPtr.Zero != next_in_ev_data_ptr) {
					Marshal.FreeHGlobal(next_in_ev_data_ptr);
				}
				// Only NEXT_IN is applied locally. The DOOR_IN_OPEN this client sends is not
				// passed to Event_DOOR_IN_OPEN here, and setting OK below makes that handler
				// ignore any later ones.
				Event_NEXT_IN(next_in_ev, next_in_ev_data);


				m_next_in_state = ACT_NEXT_IN_STATE.OK;

				// 次の階が入室演出あるかどうか
				ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
				ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );

				// Both paths lock the local player's movement. The entry-performance path plays
				// the door camera, and the other path is a plain fade to the next floor.
				if( (int)stage_data.enshutu == 1 ){
					// 入室演出
					m_force_move_lock_pl[ActDef.m_self_id] = true;
					ChangeMode( ACT_MODE.DOOR_OPEN_IN_FADE_OUT );

				}else{
					// 移動演出
					m_force_move_lock_pl[ActDef.m_self_id] = true;
					ChangeMode( ACT_MODE.STAGE_FADE_OUT );
				}
			}
		}
	}

	//============================================================
	//	Init_DOOR_OPEN_IN_FADE_OUT
	//============================================================
	private static void Init_DOOR_OPEN_IN_FADE_OUT(){
		// Starts a one-second black-out, which Exec_DOOR_OPEN_IN_FADE_OUT waits out through
		// m_mode_timer.
		FadeManager.SetBlack();
		FadeManager.BlackOut(1.0f);
		ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_271);
	}

	//============================================================
	//	Exec_DOOR_OPEN_IN_FADE_OUT
	//============================================================
	private static void Exec_DOOR_OPEN_IN_FADE_OUT(){
		// m_mode_timer must pass the 1 s fade before the camera performance starts, so the cut
		// happens on a black screen.
		if( m_mode_timer > 1.0f ){
			
			ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_500);

			ChangeMode( ACT_MODE.DOOR_OPEN_IN_CAMERA );
		}
	}

	//============================================================
	//	Init_DOOR_OPEN_IN_CAMERA
	//============================================================
	private static void Init_DOOR_OPEN_IN_CAMERA(){
		// The camera offset, angle and door effect come from the floor being left.
		ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
		ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );

		Vector3 cam_ofs = Vector3.zero;
		cam_ofs.Set( stage_data.cam_ofs_x, stage_data.cam_ofs_y, stage_data.cam_ofs_z );

		m_camera.SetForceCamera( stage_data.enshutu_camera, cam_ofs, stage_data.cam_ofs_ang );

		CEffectManager.SetEffectOneshot( stage_data.door_effect, cam_ofs, stage_data.cam_ofs_ang );
	

		// m_white_fade guards the single black-out that Exec_DOOR_OPEN_IN_CAMERA starts at 3 s.
		m_white_fade = false;


		// ここから演出をしていて見えていないため、先に初期位置に瞬間移動しておく
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);

		// The next floor index wraps to 0 past the last stage. With five stages, floor 3 gives 4
		// and floor 4 gives 0.
		int next_in_stage_id = m_stage_set.m_kaisou+1;
		if( next_in_stage_id > (tower_data.stage_id.Length-1) ){
			next_in_stage_id = 0;
		}
		ActStageData next_in_stage_data = ActLoadData.GetActStageData( tower_data.stage_id[next_in_stage_id] );
		ActPlacementData place_data = ActLoadData.GetActPlacementData( next_in_stage_data.placement_id );

		// 初期位置を送信する
		ActEventBase set_pos_ev = new ActEventBase();
		set_pos_ev.id = ACT_EVENT.SET_POS;
		set_pos_ev.flag = ACT_EVENT_FLAG.SEND;
		set_pos_ev.send_player_id = ActDef.act_load_param.self_id;
		int set_pos_ev_size = CActEventMgr.s_act_event_size_tbl[( int )(byte)set_pos_ev.id];
		IntPtr set_pos_ev_data_ptr = Marshal.AllocHGlobal(set_pos_ev_size);
		ActEvent_SET_POS set_pos_ev_data = new ActEvent_SET_POS();
		{
			set_pos_ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
			set_pos_ev_data.chara_idx = ActDef.act_load_param.self_id;
			ActPlacePlayer	pl_place = place_data.player[ActDef.act_load_param.self_id];
			set_pos_ev_data.pos.Set( pl_place.x, pl_place.y, pl_place.z );
			set_pos_ev_data.rot_y = pl_place.ang;
		}
		Marshal.StructureToPtr( set_pos_ev_data, set_pos_ev_data_ptr, false );
		CActEventMgr.PushEvent( set_pos_ev, set_pos_ev_data_ptr );
		if (IntPtr.Zero != set_pos_ev_data_ptr) {
			Marshal.FreeHGlobal(set_pos_ev_data_ptr);
		}
		// The local player is teleported and the move broadcast while the forced camera shows the
		// performance instead of the player.
		Event_SET_POS(set_pos_ev, set_pos_ev_data);


		// Only the mesh renderers under the entry door are hidden; the door object and its
		// behaviour are left as they are.
		if( m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou] != null ){
			MonoBehaviour cur_comp = m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou].GetComponent<MonoBehaviour>();
			if( cur_comp ){
				// 今いるステージの入り口扉を隠す
				MeshRenderer[] mesh_list = cur_comp.GetComponentsInChildren<MeshRenderer>();
				foreach( MeshRenderer mesh in mesh_list ){
					mesh.enabled = false;
				}
			}
		}

		// The 2D UI is switched off and m_force_move_lock is set for the performance.
		// Init_TOWER_CLEAR_WAIT is one place that reverses both.
		m_ui.Set2dOff();

		// 自身の移動を強制的にロックする
		m_force_move_lock = true;
	}
	//============================================================
	//	Exec_DOOR_OPEN_IN_CAMERA
	//============================================================
	private static void Exec_DOOR_OPEN_IN_CAMERA(){
		// 一定時間になったら画面のフェード
		if( m_white_fade == false && m_mode_timer >= 3.0f ){
			// Latched by m_white_fade, so the 0.2 s black-out starts once, on the first frame
			// where m_mode_timer reaches 3.
			m_white_fade = true;
			FadeManager.SetBlack();
			FadeManager.BlackOut(0.2f);
		}

		// カメラの演出終了
		if( m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION ){
			// The performance counts as finished once the camera's target data is no longer of
			// MOTION type. m_fade_in_flag is set here, as it is in Exec_STAGE_FADE_OUT.
			m_fade_in_flag = true;

			ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
			int next_in_stage_id = m_stage_set.m_kaisou+1;
			if( next_in_stage_id > (tower_data.stage_id.Length-1) ){
				next_in_stage_id = 0;
			}
			ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[next_in_stage_id] );
			ActPlacementData place_data = ActLoadData.GetActPlacementData( stage_data.placement_id );

			// プレイヤーの配置を変更してしまう
			for( int i = 0; i < 4; ++i ){
				// Each active slot is placed using its own entry in the next floor's placement and
				// applied locally only; no event is pushed from this loop. In no-server mode
				// chara_idx is the slot i; otherwise it is the local player's id.
				if( m_player[i] != null && m_player[i].IsCalc() ){
					ActPlacePlayer	pl_place = place_data.player[i];

					ActEventBase set_pos_ev = new ActEventBase();
					set_pos_ev.id = ACT_EVENT.SET_POS;
					set_pos_ev.flag = ACT_EVENT_FLAG.SEND;
					set_pos_ev.send_player_id = ActDef.act_load_param.self_id;
					ActEvent_SET_POS set_pos_ev_data = new ActEvent_SET_POS();
					{
						set_pos_ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
						if( ActDef.act_load_param.no_server_mode ){
							set_pos_ev_data.chara_idx = i;
						}else{
							set_pos_ev_data.chara_idx = ActDef.act_load_param.self_id;
						}
						set_pos_ev_data.pos.Set( pl_place.x, pl_place.y, pl_place.z );
						set_pos_ev_data.rot_y = pl_place.ang;
					}
					Event_SET_POS(set_pos_ev, set_pos_ev_data);

				}
			}
			// RELEASE_STAGE advances m_kaisou to the floor these placements were taken from.
			ChangeMode( ACT_MODE.RELEASE_STAGE );

		}
	}


	//============================================================
	//	Init_STAGE_FADE_OUT
	//============================================================
	private static void Init_STAGE_FADE_OUT(){
		// Same one-second black-out and SE as the door-performance path, used for floors without
		// an entry performance.
		FadeManager.SetBlack();
		FadeManager.BlackOut(1.0f);
		ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_271);
	}


	//============================================================
	//	Exec_STAGE_FADE_OUT
	//============================================================
	private static void Exec_STAGE_FADE_OUT(){
		// After the fade, online play places and broadcasts only the local player. In no-server
		// mode every existing slot is reset locally instead.
		if( m_mode_timer > 1.0f ){
			// フェードアウトが終了した

			ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
			int next_in_stage_id = m_stage_set.m_kaisou+1;
			if( next_in_stage_id > (tower_data.stage_id.Length-1) ){
				next_in_stage_id = 0;
			}
			ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[next_in_stage_id] );
			ActPlacementData place_data = ActLoadData.GetActPlacementData( stage_data.placement_id );

			// 次のステージへ
			ActEventBase set_pos_ev = new ActEventBase();
			set_pos_ev.id = ACT_EVENT.SET_POS;
			set_pos_ev.flag = ACT_EVENT_FLAG.SEND;
			set_pos_ev.send_player_id = ActDef.act_load_param.self_id;
			int set_pos_ev_size = CActEventMgr.s_act_event_size_tbl[( int )(byte)set_pos_ev.id];
			IntPtr set_pos_ev_data_ptr = Marshal.AllocHGlobal(set_pos_ev_size);
			ActEvent_SET_POS set_pos_ev_data = new ActEvent_SET_POS();
			{
				set_pos_ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
				if( ActDef.act_load_param.no_server_mode ){
					// ローカルではメンバーを強制的に変えたりしているので、全員初期位置に戻す
					for( int i = 3; i >= 0; --i ){
						if( m_player[i] != null ){
							set_pos_ev_data.chara_idx = i;
							ActPlacePlayer	pl_place = place_data.player[i];
							set_pos_ev_data.pos.Set( pl_place.x, pl_place.y, pl_place.z );
							set_pos_ev_data.rot_y = pl_place.ang;
							Event_SET_POS(set_pos_ev, set_pos_ev_data);
						}
					}
					if (IntPtr.Zero != set_pos_ev_data_ptr) {
						Marshal.FreeHGlobal(set_pos_ev_data_ptr);
					}
				}else{
					set_pos_ev_data.chara_idx = ActDef.act_load_param.self_id;
					ActPlacePlayer	pl_place = place_data.player[ActDef.act_load_param.self_id];
					set_pos_ev_data.pos.Set( pl_place.x, pl_place.y, pl_place.z );
					set_pos_ev_data.rot_y = pl_place.ang;
					Marshal.StructureToPtr( set_pos_ev_data, set_pos_ev_data_ptr, false );
					CActEventMgr.PushEvent( set_pos_ev, set_pos_ev_data_ptr );
					if (IntPtr.Zero != set_pos_ev_data_ptr) {
						Marshal.FreeHGlobal(set_pos_ev_data_ptr);
					}
					Event_SET_POS(set_pos_ev, set_pos_ev_data);
				}
			}


			m_fade_in_flag = true;

			m_force_move_lock_pl[ActDef.m_self_id] = false;
			// The camera is turned to the player's new facing before RELEASE_STAGE, as in the
			// fade-out step of Exec_PLAY.
			m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
			m_camera.SetForceAngleCameraPos(m_camera.m_add_ang_y);
			ChangeMode( ACT_MODE.RELEASE_STAGE );
		}
	}


	//============================================================
	//	Init_RELEASE_STAGE
	//============================================================
	private static void Init_RELEASE_STAGE(){
		// Releases the current stage, shows the loading indicator and closes any open dialog
		// before the floor index changes.
		ReleaseStage();
		IndicatorView.Start();
		CloseDialog();
	}

	//============================================================
	//	Exec_RELEASE_STAGE
	//============================================================
	private static void Exec_RELEASE_STAGE(){
		// 解放を終了したのでステージを１上げる
		ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
		// Example with five stages: after clearing floor 2 the index becomes 3 and 3 is reported;
		// an index past 4 wraps to 0.
		m_stage_set.m_kaisou++;

		if (m_stage_set.m_kaisou > (tower_data.stage_id.Length - 1))
		{
			// 最上階にいるので、0階へ
			m_stage_set.m_kaisou = 0;
		}

		if( !ActDef.act_load_param.no_server_mode ){
			NetActMng.SetFloorClear( m_stage_set.m_kaisou );
		}
		IndicatorView.Start();

		// Exec_RELEASE_STAGE changes mode on its first frame, so the index is advanced once per
		// entry.
		ChangeMode( ACT_MODE.LOAD_STAGE );
	}

	//============================================================
	//	Init_TOWER_CLEAR_WAIT
	//============================================================
	private static void Init_TOWER_CLEAR_WAIT(){
		m_ui.Set2dOn();

		SignAnimationScript	sign = null;
		
		// m_raid_leave selects the game-over sign instead of the clear sign; the 2D UI is already
		// back on for either one.
		if( m_raid_leave ){
			// 塔のLv上げ（レイド）のリーダーが離脱したので、塔のLvが減る状況に切り替える
			sign = GameObject.Find("SignGameOver").GetComponent<SignAnimationScript>();
		
		}else{
			// お知らせの表示を行う
			sign = GameObject.Find("SignClear").GetComponent<SignAnimationScript>();
		}

		if( sign ){
			sign.Play();
		}

		// The reported floor is one past the current index, matching RELEASE_STAGE, which reports
		// the advanced index. On the last of five floors, index 4 reports 5.
		int cur_kaisou = m_stage_set.m_kaisou+1;
		if( !ActDef.act_load_param.no_server_mode ){
			NetActMng.SetFloorClear( cur_kaisou );
		}
		// The run is marked as cleared in the result parameters even when the game-over sign was
		// chosen for m_raid_leave.
		ActDef.act_result_param.is_clear = true;

		//=====================================================
		//	キャラクタの移動ロックを解除する
		//=====================================================
		m_force_move_lock = false;

		//=====================================================
		//	BGVolume
		//=====================================================
		m_bgm_volume	= 0.2f;
		BGMManager.SetVolume( m_bgm_volume );
		// BGM drops to 0.2 with a 4 s timer while the JIN_003 jingle plays.
		m_bgm_volume_timer = 4.0f;
		ActDef.SOUND_PlaySE_NoPos( ACT_SE_ID.JIN_003 );
	}

	//============================================================
	//	Exec_TOWER_CLEAR_WAIT
	//============================================================
	private static void Exec_TOWER_CLEAR_WAIT(){
		// 7秒後にフェードアウト
		if( m_mode_timer > 7.0f ){
			ChangeMode(ACT_MODE.FADE_OUT);
		}
	}

	//============================================================
	//	Init_FADE_OUT
	//============================================================
	private static void Init_FADE_OUT(){
		// Exec_FADE_OUT waits past this one-second fade before moving to RELEASE.
		FadeManager.SetBlack();
		FadeManager.BlackOut(1.0f);
	}

	//============================================================
	//	Init_GAME_OVER_WAIT
	//============================================================
	private static void Init_GAME_OVER_WAIT(){
		
	}
	//============================================================
	//	Exec_GAME_OVER_WAIT
	//============================================================
	private static void Exec_GAME_OVER_WAIT(){
		// After 2 s in this mode, the local player pushes a GAME_OVER event naming itself and then
		// fades out. The event is not applied locally here.
		if( m_mode_timer > 2.0f ){
			// 全滅により終了

			ActEventBase go_ev = new ActEventBase();
			go_ev.id = ACT_EVENT.GAME_OVER;
			go_ev.flag = ACT_EVENT_FLAG.SEND;
			go_ev.send_player_id = ActDef.m_self_id;
			go_ev.unique_id = 10;
			int go_ev_size = CActEventMgr.s_act_event_size_tbl[( int )(byte)go_ev.id];
			IntPtr go_ev_data_ptr = Marshal.AllocHGlobal(go_ev_size);
			ActEvent_GAME_OVER go_ev_data = new ActEvent_GAME_OVER();
			{
				go_ev_data.player_idx = ActDef.m_self_id;
			}
			Marshal.StructureToPtr( go_ev_data, go_ev_data_ptr, false );
			CActEventMgr.PushEvent( go_ev, go_ev_data_ptr );
			if (IntPtr.Zero != go_ev_data_ptr) {
				Marshal.FreeHGlobal(go_ev_data_ptr);
			}

			ChangeMode(ACT_MODE.FADE_OUT);
		}
	}
	//============================================================
	//	Exec_FADE_OUT
	//============================================================
	private static void Exec_FADE_OUT(){
		if( m_mode_timer > 1.0f ){
			ChangeMode(ACT_MODE.RELEASE);
		}
	}
	//============================================================
	//	Init_RELEASE
	//============================================================
	private static void Init_RELEASE(){
		// Release() runs on entering RELEASE; Exec_RELEASE then starts the shutdown coroutine.
		Release();
	}
	//============================================================
	//	Exec_RELEASE
	//============================================================
	private void Exec_RELEASE(){
		// This handler is an instance method because StartCoroutine belongs to MonoBehaviour.
		// m_mode is set directly to RELEASE_WAIT, so RELEASE's Exec starts the coroutine a single
		// time.
		m_mode = ACT_MODE.RELEASE_WAIT;
		StartCoroutine(CoRelease());
	}

	//============================================================
	//	CoRelease
	//============================================================
	private IEnumerator CoRelease(){
		BackKeyChangeDelegate( null );

		ErrorDialog.SetLocalPosition(posErrorDialog);
		IndicatorView.Start();
		
		// Online, the network manager is asked to terminate and its Exec is pumped once per frame
		// until IsTerm reports done; only then is TermFinish called. No-server runs skip this
		// step.
		if( !ActDef.act_load_param.no_server_mode ){
			NetActMng.AllClear();
			NetActMng.TermRequest();
			while( !NetActMng.IsTerm() ){
				NetActMng.Exec();
				yield return null;
			}
			NetActMng.TermFinish();
		}
		
		// The scene is chosen in this order: job tutorial, king tutorial, aborted run, and
		// otherwise the result scene. The first three release ActLoadData, while the result branch
		// keeps it loaded.
		if(ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB){
			ActLoadData.InstanceRelease();
			SceneManager.LoadLevel("JobDecide");
		}else if(ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING){
			ActLoadData.InstanceRelease();
			SceneManager.LoadLevel("OpeningEnd");
		}else if(m_abort_end){
			// m_abort_end is cleared before the title scene loads, since LoadCoroutine stops at
			// any check that finds it set.
			m_abort_end = false;
			ActLoadData.InstanceRelease();
            SceneManager.LoadLevel( "title" );
        }else{
            SceneManager.LoadLevel( "ActionResult" );
        }
    }

	//============================================================
	//	Init_ERROR
	//============================================================
	private static void Init_ERROR(){
		// The result of OpenDialogErrorInfo is inverted. When it returns false, the flag starts
		// true and Exec_ERROR goes back to m_error_mode on its first run; otherwise the mode waits
		// until m_error_ok_flag is set.
		m_error_ok_flag = !OpenDialogErrorInfo();
	}

	//============================================================
	//	Exec_ERROR
	//============================================================
	private static void Exec_ERROR(){
		if( m_error_ok_flag ){
			m_error_ok_flag = false;
			// The flag is cleared before leaving, so a later entry into ERROR starts over;
			// m_error_mode must hold the mode to resume.
			ChangeMode(m_error_mode);
		}
	}


	//============================================================
	//	LoadCoroutine
	//============================================================
	private IEnumerator LoadCoroutine() {
		// ここから訳有って重くしている
		
		// オブジェクトロードの重さを分割中断ポイント
		if (m_abort_end) {
			// Each m_abort_end check ends the coroutine early, so m_load_ok = true at the end is
			// never reached.
			yield break;
		}
		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1 ==== ");
		ProfilerScript.GetInstance(0).Print();


		// エフェクトマネージャを先にロードしないと、固有設定のロガーデータとかがおかしくなる
		CEffectManager.CreateInstance();
		// Waits one frame at a time until the effect manager reports m_load_end.
		while(!CEffectManager.m_load_end){
			yield return null;
		}

		// オブジェクトロードの重さを分割中断ポイント
		if (m_abort_end) {
			yield break;
		}
		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1-0 == ");
		ProfilerScript.GetInstance(0).Print();

		// 特殊フロートを用意しておく
		CActFlyManager.Create();

		// ステージ
		string prefab_name = "Stages/";
		{
			ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
			prefab_name += tower_data.GetPrefabName();
		}

		// The prefab path is "Stages/" followed by the tower's prefab name.
		GameObject stage_prefab = ResourceManager.Load( prefab_name ) as GameObject;
		Instantiate( stage_prefab );
		stage_prefab = null;

		// シンクロ演出で使う扉置き場を探す
		GameObject stage_door_set_obj = GameObject.Find("ActStageDoorSet");
		// The instantiated stage must contain an object named ActStageDoorSet, because its
		// component is fetched from the Find result with no null check. The door transitions above
		// index into this object.
		m_stage_door_set = stage_door_set_obj.GetComponent(typeof(ActStageDoorSet)) as ActStageDoorSet;

		// オブジェクトロードの重さを分割中断ポイント
		yield return null;
		if (m_abort_end) {
			yield break;
		}
		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1-1 == ");
		ProfilerScript.GetInstance(0).Print();


		// オブジェクトを生成
		m_stage = new CActStage();

		// オブジェクトロードの重さを分割中断ポイント
		yield return null;
		if (m_abort_end) {
			yield break;
		}

		// Actionを流すロードを行っていく
		if( m_stage != null ){
			m_stage.Load( m_stage_set.GetTowerID() );
		}


		//============================================================
		//	配置データをシミュレートからのデータに上書きする
		//	(現在、配置データはランダム決定しているため、シミュレートと違う状況が起こってしまう)
		//============================================================
		if( m_sim_param_ok ){
			
			// Outside the two tutorial modes, simulation data is written into the placement arrays
			// returned by ActLoadData, floor by floor. Each floor gets three stage placements, and
			// each placement whose place_en is not NONE also gets eight enemy entries.
			if( ActDef.act_load_param.tutrial_mode != ACT_TUTRIAL_MODE.JOB &&
				ActDef.act_load_param.tutrial_mode != ACT_TUTRIAL_MODE.KING ){
			
				ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
				for( int set_kaisou = 0; set_kaisou < tower_data.stage_id.Length; ++set_kaisou ){
					ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[set_kaisou] );
					ActPlacementData place_data = ActLoadData.GetActPlacementData( stage_data.placement_id );

					for( int pa = 0; pa < 3; ++pa ){
						// act_load_param.placement and place_enemy are indexed by floor, so they
						// must cover every stage in tower_data.stage_id.
						place_data.place_stage[pa] = ActDef.act_load_param.placement[set_kaisou].place_stage[pa];

						if( place_data.place_stage[pa].place_en != ACT_PLACEMENT_EN.NONE ){
							ActPlaceStageData place_stage_data = place_data.place_stage[pa];
							ActPlacementEnData place_en_data = ActLoadData.GetActPlacementEnemyData( place_stage_data.place_en );

							for( int en = 0; en < 8; ++en ){
								place_en_data.enemy[en] = ActDef.act_load_param.place_enemy[set_kaisou,pa,en];
							}
						}
					}
				}

			}
		}


		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1-2 == ");
		ProfilerScript.GetInstance(0).Print();

		// オブジェクトロードの重さを分割中断ポイント
		yield return null;
		if (m_abort_end) {
			yield break;
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  2 ==== ");
		ProfilerScript.GetInstance(0).Print();


		// プレイヤー
		m_player = new CActPlayer[4]{
			null,null,null,null,
		};
		
		// Slots are filled in order 0 to 3, with one yield after each. The local slot gets
		// CActPlayerSelf, and so does a ghost, so that it moves like the local player. Other
		// players with a nonzero job id get CActPlayerFriend, and a job id of 0 leaves the slot
		// null.
		for( int i = 0; i < 4; ++i ){
			if (m_abort_end) {
				yield break;
			}
			ActLoadParamPlayer load_player = ActDef.act_load_param.player[i];

			if( i == ActDef.m_self_id ){
				// 自分
				CActPlayerSelf new_player = new CActPlayerSelf( i );
				new_player.Load( load_player.actplay_job_id );
				m_player[i] = new_player;

			}else if( load_player.actplay_job_id != 0 ){
				// 他プレイヤー
				if( load_player.ghost == true ){
					// ゴーストであれば、自分と同じように動くようにする
					CActPlayerSelf new_player = new CActPlayerSelf( i );
					new_player.Load( load_player.actplay_job_id );
					m_player[i] = new_player;

				}else{
					CActPlayerFriend new_player = new CActPlayerFriend( i );
					new_player.Load( load_player.actplay_job_id );
					m_player[i] = new_player;
				}
				
			}else{
				// プレイヤーがいない
				m_player[i] = null;
			}

			// オブジェクトロードの重さを分割中断ポイント
			yield return null;
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  2-1 ==== ");
		ProfilerScript.GetInstance(0).Print();


		// カメラ
		GameObject camera_object = GameObject.Find( "ActMainCamera" );
		if( camera_object != null ){
			// ActCamera is added to ActMainCamera at runtime and follows the local player's model,
			// which requires the local slot to be filled. If the camera object is missing,
			// m_camera is not assigned.
			m_camera = camera_object.AddComponent( typeof( ActCamera ) ) as ActCamera;
			m_camera.m_targetTransform = m_player[ActDef.m_self_id].m_model.m_mdl.transform;
		}


		yield return null;
		// m_load_ok is set only after every step above completes without an abort, with one frame
		// yielded before and one after.
		m_load_ok = true;
		yield return null;
	}


}
