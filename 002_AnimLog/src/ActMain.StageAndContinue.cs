/*
 * Loads and runs one floor of a multiplayer action stage inside ActMain. LoadStageCoroutine builds
 * enemies and bosses from the tower, stage and placement data over several frames, and InitAction
 * then positions them and resets the per-client counters. ExecAction, ExecTimeState and
 * LateExecAction tick players, enemies and bosses each frame, then handle collisions, resurrection
 * replies, game over and disconnects. Dead players move through a continue flow: SetContinueWait
 * marks them waiting, SetContinueYes or SetContinueNo push ALIVE or DEAD events and apply them
 * locally, and CalcContinueWait acts on replies polled by ExecResurrection. State is shared
 * through static arrays indexed by player slot and enemy slot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;


public partial class ActMain : MonoBehaviour
{
	//***************************************
	private IEnumerator LoadStageCoroutine()
	{
		// The abort flag is checked again after every yield, because it can be set while the
		// coroutine waits between frames.
		if( m_abort_end ){yield break;}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  3 ==== ");
		ProfilerScript.GetInstance(0).Print();

		// The chain goes from the tower to a stage id picked by floor index, then to that stage's
		// placement table.
		ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
		// Clamps the floor index into the tower's stage list and writes it back, so later reads
		// see the same floor. For example, with 3 stages a stored index of 5 becomes 2.
		m_stage_set.m_kaisou = ActDef.Clampi(m_stage_set.m_kaisou, 0, tower_data.stage_id.Length - 1);
		ActStageData stage_data       = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
		ActPlacementData place_data   = ActLoadData.GetActPlacementData(stage_data.placement_id);

		// ENEMY
		m_enemy = new CActEnemy[ActDef.ENEMY_COUNT_MAX];
		// Enemies are packed densely into slots in visiting order over 3 packs of 8 entries,
		// skipping NONE entries. If pack 0 has entries 0 and 3 set and pack 1 has entry 1 set,
		// they get slots 0, 1 and 2.
		int	en_count = 0;
		for( int pack = 0 ; pack < 3 ; pack++ ){
			if( place_data.place_stage[pack].place_en != ACT_PLACEMENT_EN.NONE ){
				ActPlaceStageData place_stage_data = place_data.place_stage[pack];
				ActPlacementEnData place_en_data   = ActLoadData.GetActPlacementEnemyData(place_stage_data.place_en);
				for( int i = 0 ; i < 8 ; i++ ){
					if( place_en_data.enemy[i].ai_id != ACT_EN_AI.NONE ){
						int idx = en_count;
						m_enemy[idx] = new CActEnemy(idx);
						ACT_EN_AI ai_id = place_en_data.enemy[i].ai_id;
						// Only slot 0 takes the override AI, and only when m_enemy_ai_set is not
						// NONE.
						if( idx == 0 && m_enemy_ai_set != ACT_EN_AI.NONE ){
							ai_id = m_enemy_ai_set;
						}
						m_enemy[idx].Load(ai_id);
						en_count++;
						// The break leaves only the inner loop, so the following packs are still
						// visited.
						if( en_count > ActDef.ENEMY_COUNT_MAX-6 ){ActDef.DEBUG_BREAK(); break;}
					}
				}
			}
		}
		// Yielding here spreads the loading work over frames.
		yield return null;
		if( m_abort_end ){yield break;}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  4 ==== ");
		ProfilerScript.GetInstance(0).Print();

		// BOSS
		m_boss = new CActEnemyBoss[ActDef.STAGE_ENEMY_BOSS_MAX];
		for( int i = 0 ; i < ActDef.STAGE_ENEMY_BOSS_MAX ; i++ ){
			// Boss slots match placement entries one to one. An entry whose AI is NONE leaves its
			// slot null, and the later loops skip it.
			if( place_data.boss[i].ai_id != ACT_ENB_AI.NONE ){
				ActAiEnbData      enb_ai_data = ActLoadData.GetActEnemyBossAiData(place_data.boss[i].ai_id);
				ActEnemyBossData  boss_data   = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)enb_ai_data.job_id);
				// The job id picks the boss class. Several jobs share one class: RED_D, BLUED,
				// DARKD and DARKR use the Blued class, MINOR uses Minob and GLIZR uses Glizm. An
				// unknown job leaves the slot null, so Load is skipped below.
				switch( (ACT_ENB_JOB)enb_ai_data.job_id ){
				case ACT_ENB_JOB.MINOB:
					m_boss[i] = new CActEnemyBossMinob(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.GLIZM:
					m_boss[i] = new CActEnemyBossGlizm(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.RED_D:
					m_boss[i] = new CActEnemyBossBlued(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.BLUED:
					m_boss[i] = new CActEnemyBossBlued(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.DARKD:
					m_boss[i] = new CActEnemyBossBlued(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.TITAN:
					m_boss[i] = new CActEnemyBossTitan(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.GREDM:
					m_boss[i] = new CActEnemyBossGredm(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.DULLA:
					m_boss[i] = new CActEnemyBossDulla(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.DUFAC:
					m_boss[i] = new CActEnemyBossDufac(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.DARKR:
					m_boss[i] = new CActEnemyBossBlued(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.MINOR:
					m_boss[i] = new CActEnemyBossMinob(place_data.boss[i].ai_id, i);
					break;
				case ACT_ENB_JOB.GLIZR:
					m_boss[i] = new CActEnemyBossGlizm(place_data.boss[i].ai_id, i);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				if( m_boss[i] != null ){
					m_boss[i].Load(boss_data.model_id);
				}
				// A raid boss switches ExecTimeState to RAID_FLOOR_TIME. It also starts the time
				// state at NOKORI_5_MIN, so the 10-minute warning is never shown.
				if( boss_data.raid_boss == 1 ){
					m_is_raid_boss = true;
					m_time_state   = ACT_TIME_STATE.NOKORI_5_MIN;
				}
			}
		}
		yield return null;
		if( m_abort_end ){yield break;}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  5 ==== ");
		ProfilerScript.GetInstance(0).Print();

		// STAGE
		if( m_stage != null ){
			// The self player's next-in flag decides whether SetNoUseFloor is applied to the stage
			// for this floor.
			if( m_next_in_flag[ActDef.m_self_id] ){
				m_stage.SetNoUseFloor(m_stage_set.GetTowerID(), m_stage_set.m_kaisou);
			}
			m_ui.CreateEnemyName(m_stage_set.GetTowerID(), m_stage_set.m_kaisou);
		}
		// Set only after the enemies, bosses and stage setup have finished.
		m_load_stage_ok = true;
		yield return null;

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  6 ==== ");
		ProfilerScript.GetInstance(0).Print();
	}

	//***************************************
	static void InitAction()
	{
		// Must run after LoadStageCoroutine, because it positions the objects that coroutine
		// created. First it resets the per-client sync, disconnect and continue counters, then it
		// looks up the placement data again the same way the coroutine did.
		CActFlyManager.Init();
		
		m_clear_type        = ACT_CLEAR_TYPE.NONE;
		
		for( int i = 0 ; i < ActDef.CLIENT_MAX ; i++ ){
			m_sync_init_ok[i]  = 0;
			m_sync_start_ok[i] = 0;
			m_setudan_end[i] = 0;
			m_continue_wait[i] = 0;
		}
		ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
		m_stage_set.m_kaisou = ActDef.Clampi(m_stage_set.m_kaisou, 0, tower_data.stage_id.Length - 1);
		ActStageData stage_data       = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
		ActPlacementData place_data   = ActLoadData.GetActPlacementData(stage_data.placement_id);

		// PLAYER
		if( m_start_set_flag ){
			CEffectManager.Init();
			for( int i = 0 ; i < ActDef.CLIENT_MAX ; i++ ){
				if( m_player[i] != null ){
					ActPlacePlayer pl_place  = place_data.player[i];
					m_player[i].Init(pl_place.x, pl_place.y, pl_place.z, pl_place.ang);
				}
			}
			// The camera is turned to the self player's facing and run once, so the first frame
			// starts behind that player.
			m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
			m_camera.SetForceAngleCameraPos(m_camera.m_add_ang_y);
			m_camera.Exec(1);
			// Copies the 7 skill item counts of the self player from the load parameters into the
			// simulation data.
			for( int i = 0 ; i < 7 ; i++ ){
				ActDef.act_sim_data.skill_item_count[i] = ActDef.act_load_param.player[ActDef.m_self_id].skill_item_count[i];
			}

		}

		// ENEMY
		int	en_count = 0;
		// This loop must skip and count entries exactly as the loop in LoadStageCoroutine does. If
		// the two differ, Init would receive the placement of a different enemy than the one
		// loaded into that slot.
		for( int pack = 0 ; pack < 3 ; pack++ ){
			if( place_data.place_stage[pack].place_en != ACT_PLACEMENT_EN.NONE ){
				ActPlaceStageData place_stage_data = place_data.place_stage[pack];
				ActPlacementEnData place_en_data   = ActLoadData.GetActPlacementEnemyData(place_stage_data.place_en);
				for( int i = 0 ; i < 8 ; i++ ){
					if( place_en_data.enemy[i].ai_id != ACT_EN_AI.NONE ){
						int idx = en_count;
						if( m_enemy[idx] != null ){
							m_enemy[idx].Init(place_stage_data, pack, i, place_en_data.enemy[i]);
						}
						en_count++;
						if( en_count > ActDef.ENEMY_COUNT_MAX-6 ){ActDef.DEBUG_BREAK(); break;}
					}
				}
			}
		}

		// BOSS
		for( int i = 0 ; i < ActDef.STAGE_ENEMY_BOSS_MAX ; i++ ){
			if( m_boss[i] != null ){
				m_boss[i].Init(i, place_data.boss[i].x, place_data.boss[i].y, place_data.boss[i].z, place_data.boss[i].ang);
			}
		}

		// STAGE
		m_stage.Init(m_stage_set.GetTowerID(), m_stage_set.m_kaisou);

		// UI
		m_ui.Init();

		// BGM
		if( !DBGPRM.SOUND_BGM_OFF ){
			BGMManager.Play(stage_data.bgm);
		}

		// 戦闘開始時にパッシブスキルのフラグをセットしておく
		for( int i = 0 ; i < ActDef.CLIENT_MAX ; i++ ){
			// Passive skills and enchants are set once at battle start, and only for players that
			// are being calculated.
			if( m_player[i] != null && m_player[i].IsCalc() ){
				m_player[i].SetPassiveSkill();
				m_player[i].SetEnchant();
			}
		}
	}
	//***************************************
	private void ExecAction()
	{
		// Runs once per frame, in this order: effects, flying objects, stage, players, enemies,
		// bosses, then the shared checks.
		if( m_abort_end ){return;}

		CEffectManager.Exec();
		CActFlyManager.Exec();
		m_stage.Exec(m_stage_set.GetTowerID(), m_stage_set.m_kaisou);

		// PLAYER
		for( int i = 0 ; i < ActDef.CLIENT_MAX ; i++ ){
			if( m_player[i] != null && m_player[i].IsCalc() ){
				m_player[i].ExecBaseBefore();
				// Movement is locked by either the global lock or this player's own lock.
				m_player[i].Exec(m_force_move_lock || m_force_move_lock_pl[i]);
				m_player[i].ExecBaseAfter();
			}
		}

		// ENEMY
		for( int i = 0 ; i < ActDef.ENEMY_COUNT_MAX ; i++ ){
			// The per-enemy appearance sound markers are cleared every frame before any enemy
			// runs.
			m_shutugen_se[i] = 0;
		}
		for( int i = 0 ; i < ActDef.ENEMY_COUNT_MAX ; i++ ){
			// While the global lock is on, ExecAiNone runs instead of AI. Otherwise AI runs only
			// on the client that owns the enemy, and it is forced to idle once every player is
			// dead. Exec and ExecBaseAfter run in every case.
			if( m_enemy[i] != null && m_enemy[i].IsCalc() ){
				m_enemy[i].ExecBaseBefore();
				if( !m_force_move_lock ){
					if( m_enemy[i].IsExecuteClient() ){
						if( IsPlayerAllDead() ){
							m_enemy[i].ExecAiForceIdle();
						}else{
							m_enemy[i].ExecAi();
						}
					}
				}else{
					m_enemy[i].ExecAiNone();
				}
				m_enemy[i].Exec(ActDef.m_self_id);
				m_enemy[i].ExecBaseAfter();
			}
		}

		// BOSS
		for( int i = 0 ; i < ActDef.STAGE_ENEMY_BOSS_MAX ; i++ ){
			if( m_boss[i] != null && m_boss[i].IsCalc() ){
				m_boss[i].ExecBaseBefore();
				if( !m_force_move_lock ){
					if( m_boss[i].IsExecuteClient() ){
						if( IsPlayerAllDead() ){
							m_boss[i].ExecAiForceIdle();
						}else{
							m_boss[i].ExecAi();
						}
					}
				}else{
					m_boss[i].ExecAiNone();
				}
				m_boss[i].Exec(ActDef.m_self_id);
				m_boss[i].ExecBaseAfter();
			}
		}

		// These run after all characters have moved, so push-out and collision see this frame's
		// positions.
		CalsCharacterPush();
		AttackCollision();
		ExecResurrection();
		CalcGameOver();
		m_ui.Exec();
		CalcContinueWait();
		CheckScreenOutPos();
		
		// 切断チェック

		bool[] dc_list = GetPlayerDisconnectList();
		int i2;
		for( i2 = ActDef.CLIENT_MAX-1 ; i2 >= 0 ; i2-- ){
			if( dc_list[i2] == true ){
				break;
			}
		}
		if( i2 >= 0 ){
			bool add = false;
			for( i2 = ActDef.CLIENT_MAX-1 ; i2 >= 0 ; i2-- ){
				if( m_setudan_end[i2] == 0 && dc_list[i2] == true ){
					m_ui.SetSetudanPlayer(i2);
					m_setudan_end[i2] = 1;
					if( m_player[i2] != null ){
						m_player[i2].SetudanEnd();
					}
					add = true;
				}
			}
			if( add == true ){
				// Enemy targets are recalculated only when a new disconnect was added, and the
				// raid boss HP is recalculated from the same list.
				CharacterTargetCalcEnemy(dc_list);
				if( m_is_raid_boss && m_boss[0] != null && m_boss[0].IsCalc() ){
					m_boss[0].RecalcRaidBossHP(dc_list);
				}
			}
		}
	}

	//***************************************
	private static void ExecTimeState()
	{
		// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds. For example,
		// 150,000,000 ticks is 15.0 s.
		long diff_ticks = m_now_time.Ticks - ActDef.act_load_param.start_time.Ticks;
		float iTmpSec = diff_ticks / 10000000.0f;
		float left_sec = 0;
		if( m_is_raid_boss ){
			left_sec = RAID_FLOOR_TIME - iTmpSec;
		}else{
			left_sec = FLOOR_CLEAR_TIME - iTmpSec;
		}
		// Advances at most one step per call: NONE to 10 min at 600 s left, then to 5 min at 300 s
		// (400-100), then to 1 min at 60 s. Each step shows the banner for 4 seconds.
		if( m_time_state == ACT_TIME_STATE.NONE ){
			if( left_sec <= 600 ){
				m_time_state = ACT_TIME_STATE.NOKORI_10_MIN;
				m_time_draw_timer = 4;
				m_ui.SetNokoriTime(m_time_state);
			}
		}else if( m_time_state == ACT_TIME_STATE.NOKORI_10_MIN ){
			if( left_sec <= 400-100 ){
				m_time_state = ACT_TIME_STATE.NOKORI_5_MIN;
				m_time_draw_timer = 4;
				m_ui.SetNokoriTime(m_time_state);
			}
		}else if( m_time_state == ACT_TIME_STATE.NOKORI_5_MIN ){
			if( left_sec <= 60 ){
				m_time_state = ACT_TIME_STATE.NOKORI_1_MIN;
				m_time_draw_timer = 4;
				m_ui.SetNokoriTime(m_time_state);
			}
		}
		int hour;
		int minit;
		int sec;
		float t_sec = left_sec;
		// Within the last 300 s the split always gives hour 0, because t_sec is below 600. For
		// example, 125.5 s gives minit 2 and leaves 5.5 s, which is divided by ACT_FORCE_NEXT_TIME
		// with the remainder passed as the last field.
		if( left_sec <= 300 && left_sec >= 0 ){	// 表示にくわえて時短として適用
			hour = (int)(t_sec / 600);
			t_sec -= hour * 600;
			minit = (int)(t_sec / 60);
			t_sec -= minit * 60;
			sec = (int)(t_sec / ACT_FORCE_NEXT_TIME);
			t_sec -= sec * ACT_FORCE_NEXT_TIME;
			int gei_1s_10fps = (int)(t_sec);
			m_ui.SetNokoriTimeCount(hour, minit, sec, gei_1s_10fps);
		}else if( left_sec < 0 ){
			m_ui.SetNokoriTimeCount(0, 0, 0, 0);
			if( m_is_raid_boss ){
				if( m_boss[0] != null && m_boss[0].IsCalc() ){
					m_boss[0].RaidLeave();
				}
				m_raid_leave = true;
			}else{
				SetPlayerExit();
			}
		}
		// The banner timer counts down by frame time and hides the banner on the frame it reaches
		// zero.
		if( m_time_draw_timer > 0 ){
			m_time_draw_timer -= Time.deltaTime;
			if( m_time_draw_timer <= 0 ){
				m_ui.SetNokoriTimeOff();
			}
		}
	}

	//***************************************
	private static void LateExecAction()
	{
		// PLAYER
		for( int i = 0 ; i < ActDef.CLIENT_MAX ; i++ ){
			// Players run LateExec even when they are not being calculated; enemies and bosses run
			// it only when they are.
			if( m_player[i] != null ){
				m_player[i].LateExec();
			}
		}

		// ENEMY
		for( int i = 0 ; i < ActDef.ENEMY_COUNT_MAX ; i++ ){
			if( m_enemy[i] != null && m_enemy[i].IsCalc() ){
				m_enemy[i].LateExec();
			}
		}

		// BOSS
		for( int i = 0 ; i < ActDef.STAGE_ENEMY_BOSS_MAX ; i++ ){
			if( m_boss[i] != null && m_boss[i].IsCalc() ){
				m_boss[i].LateExec();
			}
		}

		if( ActUI != null ){
			ActUI.UpdatePlayerUI3D();
		}
		if( m_ui != null ){m_ui.LateExec();}
	}

	//***************************************
	private static void ReleaseStage()
	{
		// Each slot is released and nulled but the arrays are kept. The null checks on the arrays
		// let this run before loading or after Release.
		for( int i = 0 ; i < ActDef.ENEMY_COUNT_MAX ; i++ ){
			if( m_enemy != null && m_enemy[i] != null ){
				m_enemy[i].Release();
				m_enemy[i] = null;
			}
		}
		for( int i = 0 ; i < ActDef.STAGE_ENEMY_BOSS_MAX ; i++ ){
			if( m_boss != null && m_boss[i] != null ){
				m_boss[i].Release();
				m_boss[i] = null;
			}
		}
	}

	//***************************************
	private static void Release()
	{
		// After this all the static references are null, so the per-frame methods must not run
		// again until the objects are rebuilt.
		ReleaseStage();

		if( m_player != null ){
			for( int i = 0 ; i < ActDef.CLIENT_MAX ; i++ ){
				if( m_player[i] != null ){
					m_player[i].Release();
				}
			}
		}
		if( m_stage != null ){m_stage.Release();}

		CActEventMgr.Release();

		m_stage  = null;
		m_player = null;
		m_enemy  = null;
		m_boss   = null;
		m_ui     = null;
		m_camera = null;
		m_stage_set = null;

		EconomyMode.onAction(false);
		ActUI    = null;
		CTLPRM   = null;
		DBGPRM   = null;
	}

	//---------------------------------------------
	public static void SetPlayerExit()
	{
		// Uses m_exit_flag, which is set further down, as the guard.
		if( m_exit_flag[ActDef.m_self_id] == 1 ){return;}	// 二重呼び出し抑止

		ActEventBase base_data = new ActEventBase();
		base_data.id             = ACT_EVENT.EXIT;
		base_data.flag           = ACT_EVENT_FLAG.SEND;
		base_data.send_player_id = ActDef.m_self_id;
		base_data.unique_id      = 10;
		// Payload size comes from a table indexed by event id. The struct is marshalled into an
		// unmanaged buffer, and the buffer is freed right after PushEvent returns, so it is valid
		// only during that call.
		int size          = CActEventMgr.s_act_event_size_tbl[(byte)base_data.id];
		IntPtr data_ptr = Marshal.AllocHGlobal(size);
		ActEvent_EXIT act_event_EXIT = new ActEvent_EXIT();
		act_event_EXIT.player_idx    = ActDef.m_self_id;
		Marshal.StructureToPtr(act_event_EXIT, data_ptr, false);
		CActEventMgr.PushEvent(base_data, data_ptr);

		if( IntPtr.Zero != data_ptr ) Marshal.FreeHGlobal(data_ptr);

		// ローカルでもすぐに落ちたことにする
		m_player[ActDef.m_self_id].Event_EXIT();
		m_game_over[ActDef.m_self_id] = 0;
		m_player[ActDef.m_self_id].m_exist = ACT_EXIST.ON;
		m_exit_flag[ActDef.m_self_id] = 1;
		CloseDialog();
		ChangeWndState(ACT_WND_STATE.NO_TOUCH);
		if( !ActDef.act_load_param.no_server_mode ){
			NetActMng.SetFloorExit();
		}
	}

	//---------------------------------------------
	private static void CalcGameOver()
	{
		// all_end stays true only if no slot holds a player that is not game over, not exited and
		// has shutugeki above 0. A pending continue wait by self or a remaining revival item then
		// clears it.
		bool all_end = true;
		for( int i = 0 ; i < ActDef.CLIENT_MAX ; i++ ){
			if( m_player[i] != null && m_game_over[i] == 0 && m_exit_flag[i] == 0 && ActDef.act_sim_data.shutugeki[i] > 0 ){ // 存在していて、ゲームオーバーで無く、離脱もしていない
				all_end = false;					// 自分以外のプレイヤーのどれかが生存しているので全滅ではない
				break;
			}
		}

		if( all_end ){
			if( m_continue_wait[ActDef.m_self_id] == 1 ){
				all_end = false;					// 最後のプレイヤーでコンティニュー待ちする場合は強制終了しないようにする
			}
		}

		// 蘇生可能なアイテムを持っていたら強制終了はしない
		if( ActDef.act_sim_data.revival_count[ActDef.m_self_id] > 0 ){
			all_end = false;
		}

		if( m_game_over[ActDef.m_self_id] == 1  ||    // ゲームオーバー（自爆）
			m_exit_flag[ActDef.m_self_id] == 1  ||    // 自己離脱
			all_end                            ){     // メンバ全滅なので強制終了
			// m_clear_type makes this run once: it plays the sign, lowers the BGM to 0.2 for 3 s,
			// plays the jingle and changes mode. Only a wipe-out also closes dialogs and opens the
			// game-over window.
			if( m_clear_type != ACT_CLEAR_TYPE.GAME_OVER ){
				SignAnimationScript sign_script = GameObject.Find("SignGameOver").GetComponent<SignAnimationScript>();
				if( sign_script ){
					sign_script.Play();
				}

				m_bgm_volume = 0.2f;
				BGMManager.SetVolume( m_bgm_volume );
				m_bgm_volume_timer = 3.0f;
				ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.JIN_002);
				m_clear_type   = ACT_CLEAR_TYPE.GAME_OVER;
				ChangeMode(ACT_MODE.GAME_OVER_WAIT);
				if( all_end ){
					CloseDialog();
					ChangeWndState(ACT_WND_STATE.NO_TOUCH);
					m_ui.SetWindowGameOver();		// ボタン操作さしたいのでモード切替
				}
			}
		}

		// キャラ死亡の復活アイテムがあった
		if( m_revival_yoyaku ){
			SetContinueYes(ActDef.m_self_id, -1);
			ActDef.act_sim_data.revival_count[ActDef.m_self_id]--;
			m_revival_yoyaku = false;
		}
	}

	//---------------------------------------------
	private static void ExecResurrection()
	{
		// Polls only while a request is pending. A reply of 0 means no answer yet, so polling
		// continues next frame. Replies 1 and 2 map to OK and already-revived, and anything else
		// maps to NG.
		if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_REQ ){
			int ret = NetActMng.RecvResurrection();
			if( ret != 0 ){
				if( ret == 1 ){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_OK;
				}else if( ret == 2 ){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_NG_ALREADY;
				}else{
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_NG;
				}
			}
		}
		// The friend request maps the same way, except that both 3 and 5 become FRIEND_NG_EXIT.
		if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_REQ ){
			int ret = NetActMng.RecvResurrection();
			if( ret != 0 ){
				if( ret == 1 ){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_OK;
				}else if( ret == 2 ){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG_ALREADY;
				}else if( ret == 3 ){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG_EXIT;
				}else if( ret == 5 ){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG_EXIT;
				}else{
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG;
				}
			}
		}
	}

	//---------------------------------------------
	public static void SetContinueYesFriend(int player_idx)
	{
		// Sends the friend-revive request with self as the rescuer but applies nothing locally;
		// the target's client revives itself when the event arrives.
		if( m_player[player_idx] != null && m_player[player_idx].IsCalc_dead_wait() && m_game_over[player_idx] == 0 && m_continue_wait[player_idx] == 1 ){
			ActEventBase base_data = new ActEventBase();
			base_data.id             = ACT_EVENT.CONTINUE_FRIEND_SEND;
			base_data.flag           = ACT_EVENT_FLAG.SEND;
			base_data.send_player_id = ActDef.m_self_id;
			base_data.unique_id      = 10;
			int size          = CActEventMgr.s_act_event_size_tbl[(byte)base_data.id];
			IntPtr data_ptr = Marshal.AllocHGlobal(size);
			ActEvent_CONTINUE_FRIEND_SEND act_event_CONTINUE_FRIEND_SEND = new ActEvent_CONTINUE_FRIEND_SEND();
			act_event_CONTINUE_FRIEND_SEND.player_idx         = player_idx;
			act_event_CONTINUE_FRIEND_SEND.resurrect_use_idx  = ActDef.m_self_id;
			Marshal.StructureToPtr(act_event_CONTINUE_FRIEND_SEND, data_ptr, false);
			CActEventMgr.PushEvent(base_data, data_ptr);

			if( IntPtr.Zero != data_ptr ) Marshal.FreeHGlobal(data_ptr);
		}
	}
	//---------------------------------------------
	public static void Event_CONTINUE_FRIEND_SEND(ActEventBase recv_base, ActEvent_CONTINUE_FRIEND_SEND recv_data)
	{
		// Acts only on the target's own client, and passes the rescuer index on so the ALIVE event
		// carries it.
		if( !IsPlayerIndex(recv_data.player_idx) ){return;}
		if( recv_data.resurrect_use_idx >= ActDef.CLIENT_MAX ){return;}
		if( m_continue_wait[recv_data.player_idx] == 1 &&
			m_player[recv_data.player_idx] != null && m_player[recv_data.player_idx].IsCalc_dead_wait() && ActDef.m_self_id == recv_data.player_idx && m_game_over[recv_data.player_idx] == 0 && m_continue_wait[recv_data.player_idx] == 1 ){
			SetContinueYes(recv_data.player_idx, recv_data.resurrect_use_idx);
		}
	}

	//---------------------------------------------
	public static void Event_CONTINUE_FRIEND_RECV(ActEventBase ev_base, ActEvent_CONTINUE_FRIEND_RECV data)
	{
	}

	//---------------------------------------------
	private static bool IsPlayerIndex(int idx)
	{
		return idx >= 0 && idx < ActDef.CLIENT_MAX;
	}

	//---------------------------------------------
	public static void Event_ALIVE(ActEventBase ev_base, ActEvent_ALIVE ev_data)
	{
		// Both the sender index and the character index are range-checked before any array access.
		if( !IsPlayerIndex(ev_base.send_player_id) || !IsPlayerIndex(ev_data.chara_idx) ){return;}

		if( ev_data.chara_idx != ActDef.m_self_id ){
			m_ui.CloseReviveButton (CActMainUI.GetPlayerUiIndex(ev_data.chara_idx));
		}

		// Proceeds only when the sender's player is in dead-wait, and then only for player
		// characters that are themselves in dead-wait.
		if( m_player[ev_base.send_player_id] != null && m_player[ev_base.send_player_id].IsCalc_dead_wait() ){
			switch( ev_data.chara_type ){
			case ACT_CHARA_TYPE.PLAYER:
				if( m_player[ev_data.chara_idx] != null && m_player[ev_data.chara_idx].IsCalc_dead_wait() ){
					m_player[ev_data.chara_idx].Event_ALIVE(ev_data);
					CharacterTargetCalcEnemy();
					if( ev_data.resurrect_use_idx >= 0 && ev_data.resurrect_use_idx < ActDef.CLIENT_MAX ){
						// Uses one shutugeki count of the rescuer. A value of -1 means no rescuer
						// and skips this step. CalcGameOver treats a player as still in play only
						// while this count is above 0.
						ActDef.act_sim_data.shutugeki[ev_data.resurrect_use_idx]--;
					}
				}
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
		}
	}

	//---------------------------------------------
	public static void SetContinueYes(int player_idx, int resurrect_use_idx)
	{
		// Requires dead-wait, no game over and a pending continue wait. The ALIVE event is pushed,
		// then Event_ALIVE is run locally with the same data so the sender applies it at once, and
		// the revive button at UI index 0 is closed.
		if( m_player[player_idx] != null && m_player[player_idx].IsCalc_dead_wait() && m_game_over[player_idx] == 0 && m_continue_wait[player_idx] == 1 ){
			ActEventBase base_data = new ActEventBase();
			base_data.id             = ACT_EVENT.ALIVE;
			base_data.flag           = ACT_EVENT_FLAG.SEND;
			base_data.send_player_id = ActDef.m_self_id;
			base_data.unique_id      = 10;
			int size            = CActEventMgr.s_act_event_size_tbl[(byte)base_data.id];
			IntPtr			  data_ptr = Marshal.AllocHGlobal(size);
			ActEvent_ALIVE    act_event_ALIVE;
			act_event_ALIVE = new ActEvent_ALIVE();
			act_event_ALIVE.chara_type        = ACT_CHARA_TYPE.PLAYER;
			act_event_ALIVE.chara_idx         = player_idx;
			act_event_ALIVE.resurrect_use_idx = resurrect_use_idx;
			Marshal.StructureToPtr(act_event_ALIVE, data_ptr, false);
			CActEventMgr.PushEvent(base_data, data_ptr);

			if( IntPtr.Zero != data_ptr ) Marshal.FreeHGlobal(data_ptr);

			Event_ALIVE(base_data, act_event_ALIVE);
			CloseDialog();
			m_ui.CloseReviveButton (  0 );
		}
	}

	//---------------------------------------------
	public static void SetContinueNo(int player_idx)
	{
		// Same guard as SetContinueYes. It pushes a DEAD event and applies Event_DEAD to the
		// player locally.
		if( m_player[player_idx] != null && m_player[player_idx].IsCalc_dead_wait() && m_game_over[player_idx] == 0 && m_continue_wait[player_idx] == 1 ){
			ActEventBase base_data = new ActEventBase();
			base_data.id             = ACT_EVENT.DEAD;
			base_data.flag           = ACT_EVENT_FLAG.SEND;
			base_data.send_player_id = ActDef.m_self_id;
			base_data.unique_id      = 10;
			int          size = CActEventMgr.s_act_event_size_tbl[(byte)base_data.id];
			IntPtr data_ptr = Marshal.AllocHGlobal(size);
			ActEvent_DEAD act_event_DEAD;
			act_event_DEAD = new ActEvent_DEAD();
			act_event_DEAD.chara_type = ACT_CHARA_TYPE.PLAYER;
			act_event_DEAD.chara_idx  = player_idx;
			Marshal.StructureToPtr(act_event_DEAD, data_ptr, false);
			CActEventMgr.PushEvent(base_data, data_ptr);

			if( IntPtr.Zero != data_ptr ) Marshal.FreeHGlobal(data_ptr);

			m_player[player_idx].Event_DEAD(act_event_DEAD);
			CloseDialog();
		}
	}

	//---------------------------------------------
	public static void CalcContinueWait()
	{
		// MYSELF_OK revives the stored target with self as the rescuer and resets the state to
		// NONE. An out-of-range target leaves the state unchanged. MYSELF_NG aborts into the error
		// mode, which fades out.
		if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_OK ){
			if( ActDef.act_sim_data.res_resurrection_idx >= 0 && ActDef.act_sim_data.res_resurrection_idx < ActDef.CLIENT_MAX ){
				SetContinueYes(ActDef.act_sim_data.res_resurrection_idx, ActDef.m_self_id);
				CloseDialog();
				ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
			}else{
				ActDef.DEBUG_BREAK();
			}
		}else if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_NG_ALREADY ){
			OpenDialogFinishingRevival();
		}else if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_NG ){
			m_abort_end  = true;
			m_error_ok_flag = false;
			m_error_mode = ACT_MODE.FADE_OUT;
			ChangeMode(ACT_MODE.ERROR);
		}

		// FRIEND_OK sends the friend request and resets the state. The dialog stays open while the
		// REVIVE_A or REVIVE_B window is shown.
		if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_OK ){
			if( ActDef.act_sim_data.res_resurrection_idx >= 0 && ActDef.act_sim_data.res_resurrection_idx < ActDef.CLIENT_MAX ){
				SetContinueYesFriend(ActDef.act_sim_data.res_resurrection_idx);
				ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
				if( m_wnd_state == ACT_WND_STATE.REVIVE_A || m_wnd_state == ACT_WND_STATE.REVIVE_B ){
				}else{
					CloseDialog();
				}
			}else{
				ActDef.DEBUG_BREAK();
			}
		}else if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_NG_EXIT ){
			OpenDialogFinishingSecede();
		}else if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_NG_ALREADY ){
			OpenDialogFinishingRevival();
		}else if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_NG ){
			m_abort_end  = true;
			m_error_ok_flag = false;
			m_error_mode = ACT_MODE.FADE_OUT;
			ChangeMode(ACT_MODE.ERROR);
		}
	}

	//---------------------------------------------
	public static void SetContinueWait(int player_idx)
	{
		// A player with a revival item skips the prompt. For self this sets a reservation that
		// CalcGameOver uses up; for other players the count is lowered here directly. Without an
		// item, self gets the revive dialog, and other players get a revive button that can be
		// touched only in the NONE or REVIVE_WAIT window states.
		m_continue_wait[player_idx] = 1;
		if( ActDef.act_sim_data.revival_count[player_idx] > 0 ){
			// 蘇生リング所持ならコンティニュー以外も待つ
			if( player_idx == ActDef.m_self_id ){
				m_revival_yoyaku = true;
			}else{
				ActDef.act_sim_data.revival_count[player_idx]--;
			}
		}else{
			if( player_idx == ActDef.m_self_id ){
				if( m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_A || m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_B ){
					m_ui.SetReviveButton (ActDef.act_sim_data.res_resurrection_no);
				}
				int pl_index = CActMainUI.GetPlayerUiIndex(player_idx);
				m_ui.SetReviveFaceIcon(pl_index, 1);
				OpenDialogMyRevival();
			}else{
				int pl_index = CActMainUI.GetPlayerUiIndex(player_idx);
				m_ui.SetReviveButton (pl_index);
				m_ui.SetReviveFaceIcon(pl_index, 1);
				if( m_wnd_state == ACT_WND_STATE.NONE || m_wnd_state == ACT_WND_STATE.REVIVE_WAIT ){
					m_ui.SetTouchFlagResurrectionButton(true);
				}else{
					m_ui.SetTouchFlagResurrectionButton(false);
				}
			}
		}
	}

	//***************************************
	public static void ChangeWndState(ACT_WND_STATE wnd_state)
	{
		// Touch input stays enabled only in the NONE, REVIVE_WAIT, CHAT and INFO window states.
		m_wnd_state = wnd_state;

		// モード毎の割り込み開始処理
		if( m_wnd_state == ACT_WND_STATE.NONE         ||
			m_wnd_state == ACT_WND_STATE.REVIVE_WAIT  ||
			m_wnd_state == ACT_WND_STATE.CHAT         ||
			m_wnd_state == ACT_WND_STATE.INFO ){
			if( ActUI != null ){
				ActUI.SetTouchFlag(true);
			}
		}else{
			if( ActUI != null ){
				ActUI.SetTouchFlag(false);
			}
		}
	}

	//***************************************
	public static void PushChatButton(ACT_CHAT_ID chat_id)
	{
		// The open dialog is closed before the chat id is set.
		CloseDialog();
		SetChatId(chat_id);
	}

	//---------------------------------------------
	public static void Event_GAME_OVER(ActEventBase ev_base, ActEvent_GAME_OVER data)
	{
		// If the player who hit game over is the one self is reviving through the friend-revive
		// window, that window closes and the target and number are reset to -1.
		if( !IsPlayerIndex(data.player_idx) ){return;}
		SetGameOver(data.player_idx);
		m_player[data.player_idx].SetPlayerDrawFlag(false);

		if( ActDef.m_self_id != data.player_idx ){
			if( m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_A || m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_B ){
				if( data.player_idx == ActDef.act_sim_data.res_resurrection_idx ){
					CloseDialog();
					ActDef.act_sim_data.res_resurrection_idx = -1;
					ActDef.act_sim_data.res_resurrection_no  = -1;
				}
			}
		}
	}

	//---------------------------------------------
	public static void SetGameOver(int player_idx)
	{
		
		// SetGameOver and SetAlive set the two flags that SetContinueYes and SetContinueNo check.
		// After SetGameOver, neither of them will act on that player.
		m_continue_wait [  player_idx] = 0;
		m_game_over     [  player_idx] = 1;
		int pl_index = CActMainUI.GetPlayerUiIndex(player_idx);
		m_ui.CloseReviveButton (pl_index);
	}

	//---------------------------------------------
	public static void SetAlive(int player_idx)
	{
		m_continue_wait [  player_idx] = 0;
		m_game_over     [  player_idx] = 0;
		int pl_index = CActMainUI.GetPlayerUiIndex(player_idx);
		// Clears the revive face icon that SetContinueWait set to 1.
		m_ui.SetReviveFaceIcon(pl_index, 0);
		if( ActDef.m_self_id != player_idx ){
			if( m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_A || m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_B ){
				if( player_idx == ActDef.act_sim_data.res_resurrection_idx ){
					CloseDialog();
					ActDef.act_sim_data.res_resurrection_idx = -1;
					ActDef.act_sim_data.res_resurrection_no  = -1;
				}
			}
		}
	}
}
