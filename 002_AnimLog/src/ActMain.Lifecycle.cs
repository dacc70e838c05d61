/*
 * Runs the action scene as a mode state machine shared through static fields of this partial
 * MonoBehaviour. Start settles the load parameters, filling in test players when none were
 * provided, and then Create allocates the per-player arrays and Init resets state and enters
 * SYNC_INIT. Each frame Exec runs the handler for the current mode, advances the mode counter and
 * timer, and runs event, action and time logic only inside set mode ranges. ChangeMode sets the
 * mode and runs its entry handler. Loading goes from a player sync through scene, data and stage
 * loads and a second sync to fade-in and play, and the dialog helpers keep window state and the
 * back key in step with the UI.
 */
using UnityEngine;
using System.IO;
using System.Runtime.InteropServices;
using System;
using String = System.String;

public partial class ActMain : MonoBehaviour
{
	/// <summary>
	/// Opens a window through m_ui. Window state and back key change only when m_ui exists and its
	/// OpenDialog returns true, and the back key is then bound to the parameterless CloseDialog. On
	/// failure nothing changes and false is returned.
	/// </summary>
	static public bool OpenDialog( ACT_WINDOW_TYPE _window_type, ACT_WND_STATE _window_state, int _index_player, CActMainUI.OnCloseDialog _delegate_close )
	{
		if( m_ui != null )
		{
			if( m_ui.OpenDialog( _window_type, _index_player, _delegate_close ) == true )
			{
				ChangeWndState( _window_state );
				BackKeyChangeDelegate( new Action( CloseDialog ) );
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Window state and back key are reset before the UI is asked to close, and this happens even
	/// when m_ui is null. The delegate is passed on to m_ui.CloseDialog unchanged.
	/// </summary>
	static public void CloseDialog( CActMainUI.OnCloseDialog _delegate_invalid_close )
	{
		OnCloseDialog ();

		if( m_ui != null )
		{
			m_ui.CloseDialog( _delegate_invalid_close );
		}
	}


	/// <summary>
	/// Used as the back key handler, it closes with OnCloseDialog as the delegate.
	/// </summary>
	static public void CloseDialog()
	{
		CloseDialog( OnCloseDialog );
	}

	static protected void OnCloseDialog()
	{
		ChangeWndState( ACT_WND_STATE.NONE );
		BackKeyChangeDelegate( null );
	}



	/// <summary>
	/// Closes any open dialog and hides revive button 0, then opens a revival window for the local
	/// player. OnCloseDialogMyRevivalWait is handed to the UI as the close callback.
	/// </summary>
	static public bool OpenDialogMyRevival()
	{
		CloseDialog ();
		m_ui.CloseReviveButton( 0 );

		ACT_WINDOW_TYPE wnd_type;
		ACT_WND_STATE wnd_state;

		// The choice rests on the local player's shutugeki count. For example, a count of 2 picks
		// REVIVE_A, and 0 or any negative value picks REVIVE_B.
		if( ActDef.act_sim_data.shutugeki[ActDef.m_self_id] > 0 )
		{
			wnd_type = ACT_WINDOW_TYPE.REVIVE_A;
			wnd_state = ACT_WND_STATE.REVIVE_A;
		}
		else
		{
			wnd_type = ACT_WINDOW_TYPE.REVIVE_B;
			wnd_state = ACT_WND_STATE.REVIVE_B;
		}

		return OpenDialog( wnd_type, wnd_state, ActDef.m_self_id, OnCloseDialogMyRevivalWait );
	}

	/// <summary>
	/// Puts the window state into REVIVE_WAIT and enables touch on the resurrection button. The
	/// revive button is shown again only when the local player's m_continue_wait entry is nonzero.
	/// </summary>
	static protected void OnCloseDialogMyRevivalWait()
	{
		ChangeWndState( ACT_WND_STATE.REVIVE_WAIT );
		if( m_continue_wait[ActDef.m_self_id] != 0 )
		{
			m_ui.SetReviveButton( 0 );
		}

		m_ui.SetTouchFlagResurrectionButton( true );
	}

	/// <summary>
	/// A request is recorded only while res_resurrection is NO, so a second try while one is
	/// pending changes nothing and sends nothing. The request goes to the server only outside
	/// no_server_mode.
	/// </summary>
	static public void CloseDialogMyRevivalTry()
	{
		CloseDialog( OnCloseDialogMyRevivalWait );
		if( ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.NO )
		{
			ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_REQ;
			ActDef.act_sim_data.res_resurrection_idx = ActDef.m_self_id;

			if( !ActDef.act_load_param.no_server_mode )
			{
				// 復活リクエスト送信
				int world_no = ActDef.act_load_param.player[ActDef.m_self_id].world_id;
				int user_id = ActDef.act_load_param.player[ActDef.m_self_id].user_id;
				NetActMng.SetResurrection( world_no, user_id, 1 );
			}
		}
	}

	/// <summary>
	/// NO_TOUCH is set last, so it replaces the NONE state that CloseDialog sets first.
	/// </summary>
	static public void CloseDialogMySecede()
	{
		CloseDialog( OnCloseDialogMyRevivalWait );
		SetContinueNo( ActDef.m_self_id );
		ChangeWndState( ACT_WND_STATE.NO_TOUCH );
	}



	/// <summary>
	/// The order matters: DBGPRM and CTLPRM are fetched first because Create reads
	/// CTLPRM.FRAME_RATE, and the load parameters are settled before Init because ActDef.Init
	/// depends on them.
	/// </summary>
	void Start()
	{
		// 初期化
		DBGPRM = ((ActDebugParam)GetComponent(typeof(ActDebugParam)));
		CTLPRM = ((ActControlParam)GetComponent(typeof(ActControlParam)));

		if( ActDef.act_load_param.is_sound_off == true )
		{
			DBGPRM.SOUND_SE_OFF = true;
			DBGPRM.SOUND_BGM_OFF = true;
		}

		ActUI = null;
		m_ui = new CActMainUI();		// 2dUIクラス
		m_player = null;
		m_enemy = null;
		m_boss = null;
		m_stage = null;
		m_wnd_state = ACT_WND_STATE.NONE;	// ウィンドウの状態
		QuitManager.ForceTopSceneRequest();

		//
		// リザルトから戻ってきたときの不整合策
		// Player見つからないとき、ErrorDialogが表示されない場合があるのでWindowが見つからなかった場合でも投げられるようにした
		//
		posErrorDialog = ErrorDialog.GetLocalPosition();
		// posErrorDialog keeps the original position before the dialog is moved far off screen.
		ErrorDialog.SetLocalPosition(new Vector3(0f, 3000f, 5.0f));

		// 2016.6.30 ダンジョン防衛スマートフォンで青色の空が見えていた、カメラ遠くに飛ばすそのため
		Camera.main.transform.position = new Vector3( 0f, -30000.0f, 0f );

		// ステージロード用Prefabから入力情報を取り出す
		GameObject obj_stage_set = GameObject.Find( "ActStageSet" );
		m_stage_set = obj_stage_set.GetComponent( typeof( ActStageSet )) as ActStageSet;
		// The tower played is the one the launcher put in the load parameters.
		m_stage_set.SetTowerID( ActDef.act_load_param.tower_id );
		// The start floor from the load parameters is used only when the stage set still has floor
		// 0, so a nonzero floor already on the stage set is kept.
		if( m_stage_set.m_kaisou == 0 )
		{
			m_stage_set.m_kaisou = ActDef.act_load_param.start_floor;
		}

		// Server mode with valid simulation parameters is the default. Only the fallback below
		// switches both off.
		m_sim_param_ok = true;	// 通信関係周辺はうまくいっているので直接うごくのでtrueのまま
		ActDef.act_load_param.no_server_mode = false;
		// パラメータが来ていなければ仕方がないので、勝手に初期化する
		if( !ActDef.act_load_param_set_flag )
		{
			ActDef.act_load_param.no_server_mode = true;
			m_sim_param_ok = false;
			ActDef.act_load_param_set_flag = true;

			ActDef.act_load_param.player_count = 0;
			ActDef.act_load_param.start_time = System.DateTime.Now;
			// Slots are scanned from 3 down to 0. Each slot with a test level counts as a player,
			// is flagged 1, is a ghost unless it is slot 0, and gets a generated name and level
			// data. For example, test levels on slots 0 and 2 give player_count 2, flags
			// {1,0,1,0}, and only slot 2 is a ghost.
			for( int i = 3; i >= 0; i-- )
			{
				ActLoadParamPlayer prm_pl = ActDef.act_load_param.player[i];
				if( prm_pl.test_level != ACT_PLAYER_LEVEL.NONE )
				{
					ActDef.act_load_param.player_count++;
					ActDef.act_load_param.player_flag[i] = 1;

					prm_pl.ghost = ((i == 0) ? false : true);
					prm_pl.user_name = "プレイヤー" + i;

					// レベルを設定
					ActLoadData.GetActPlayerLvData( ref prm_pl, prm_pl.test_level );
				}
				else
				{
					ActDef.act_load_param.player_flag[i] = 0;
					prm_pl.actplay_job_id = 0;
				}
			}
		}

		// Tutorials always run without the server. Every slot that has a job id gets all seven
		// skill item counts set to -1, and the start time is reset.
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB || ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING )
		{
			// チュートリアルなので、サーバチェックは必要ない、シミュレーションパラメータは使わない。
			ActDef.act_load_param.no_server_mode = true;
			for( int i = 0; i < 4; i++ )
			{
				if( ActDef.act_load_param.player[i].actplay_job_id != 0 )
				{
					for( int j = 0; j < 7; j++ )
					{
						ActDef.act_load_param.player[i].skill_item_count[j] = -1;	// 無限使用
					}
				}
			}
			ActDef.act_load_param.start_time = System.DateTime.Now;
		}

		PerformanceChecker.PrintMemoryPerformance( "ACTION START " );

		// Create must run before Init, because Init writes into the arrays that Create allocates.
		Create();
		Init();
	}

	/// <summary>
	/// Draw is empty, so each frame's work is Exec and then LateExec in LateUpdate.
	/// </summary>
	void Update()
	{
		Exec();
		Draw();
	}

	//
	// 遅延呼び出し(デバッグ表示の値更新などはここで行う)
	//
	void LateUpdate()
	{
		LateExec();
	}

	//
	// クリエイト
	//
	static private void Create()
	{
		EconomyMode.onAction( true );
		// The frame rate comes from the ActControlParam component fetched in Start.
		Application.targetFrameRate = CTLPRM.FRAME_RATE;

		// ----------------------------------
		CActEventMgr.Create();	// 通信など

		// There are four slots for each player array and thirty for m_shutugen_se. The loops in
		// Init and the sync scans use these same fixed sizes.
		m_sync_init_ok = new int[4];
		m_sync_start_ok = new int[4];
		m_game_over = new int[4];
		m_setudan_end = new int[4];
		m_continue_wait = new int[4];
		m_exit_flag = new int[4];
		m_next_in_flag = new bool[4];
		m_shutugen_se = new int[30];
		m_force_move_lock_pl = new bool[4];
	}

	//
	// 次へ進む
	//
	private void Init()
	{

		// 変数初期化
		CActEventMgr.Init();

		ActDef.Init();		// このメソッドの呼び出しの前に m_load_param が設定されている必要がある
		// Runs after ActDef.Init so the copied shutugeki and revival counts are not overwritten by
		// it.
		for( int i = 0; i < 4; i++ )
		{
			ActDef.act_sim_data.shutugeki[i] = ActDef.act_load_param.player[i].shutugeki;
			ActDef.act_sim_data.revival_count[i] = ActDef.act_load_param.player[i].revival;
		}

		m_mode = ACT_MODE.SYNC_INIT;
		m_mode_counter = 0;
		m_mode_timer = 0.0f;
		m_clear_type = ACT_CLEAR_TYPE.NONE;
		m_start_set_flag = true;
		m_fade_in_flag = true;
		m_next_in_state = ACT_NEXT_IN_STATE.OK;
		m_next_in_fade_time = 0.0f;
		m_white_fade = false;
		m_force_next_timer = 0.0f;
		m_abort_end = false;
		m_bgm_volume_timer = 0.0f;
		m_bgm_volume = 1.0f;
		m_load_ready = false;
		m_load_ok = false;
		m_load_stage_ready = false;
		m_load_stage_ok = false;
		m_now_time = System.DateTime.Now;
		m_time_draw_timer = 0.0f;
		m_revival_yoyaku = false;
		m_error_mode = ACT_MODE.RELEASE;
		m_boss_dead_muteki = false;
		m_raid_leave = false;
		m_is_raid_boss = false;
		for( int i = 0; i < 4; i++ )
		{
			m_sync_init_ok[i] = 0;
			m_sync_start_ok[i] = 0;
			m_game_over[i] = 0;
			m_setudan_end[i] = 0;
			m_continue_wait[i] = 0;
			m_exit_flag[i] = 0;
			// m_next_in_flag starts true, while every other per-player flag starts cleared.
			m_next_in_flag[i] = true;
			m_force_move_lock_pl[i] = false;
		}
		for( int i = 0; i < 30; i++ )
		{
			m_shutugen_se[i] = 0;
		}

		// Entering SYNC_INIT sends the local sync event and marks the local slot as synced.
		ChangeMode( m_mode );
	}

	//
	// 実行
	//
	private void Exec()
	{
		// For modes not listed here no handler runs, but the counter and timer below still
		// advance.
		switch( m_mode )
		{
		case ACT_MODE.SYNC_INIT:		Exec_SYNC_INIT();		break;
		case ACT_MODE.LOAD_SCENE_TBL_DATA:	Exec_LOAD_SCENE_TBL_DATA();	break;
		case ACT_MODE.LOAD_SCENE_2D:	Exec_LOAD_SCENE_2D();	break;
		case ACT_MODE.LOAD:				Exec_LOAD();			break;
		case ACT_MODE.LOAD_STAGE:		Exec_LOAD_STAGE();		break;
		case ACT_MODE.SYNC_START:		Exec_SYNC_START();		break;
		case ACT_MODE.INIT:				Exec_INIT();			break;
		case ACT_MODE.FADE_IN:			Exec_FADE_IN();			break;
		case ACT_MODE.BOSS_IN:			Exec_BOSS_IN();			break;
		case ACT_MODE.STAGE_START:		Exec_STAGE_START();		break;
		case ACT_MODE.PLAY:				Exec_PLAY();			break;
		case ACT_MODE.DOOR_OPEN_OUT:	Exec_DOOR_OPEN_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN:		Exec_DOOR_OPEN_IN();	break;
		case ACT_MODE.DOOR_OPEN_IN_FADE_OUT:	Exec_DOOR_OPEN_IN_FADE_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN_CAMERA:		Exec_DOOR_OPEN_IN_CAMERA();	break;
		case ACT_MODE.RELEASE_STAGE:	Exec_RELEASE_STAGE();	break;
		case ACT_MODE.TOWER_CLEAR_WAIT:	Exec_TOWER_CLEAR_WAIT();	break;
		case ACT_MODE.FADE_OUT:			Exec_FADE_OUT();		break;
		case ACT_MODE.STAGE_FADE_OUT:	Exec_STAGE_FADE_OUT();	break;
		case ACT_MODE.RELEASE:			Exec_RELEASE();			break;
		case ACT_MODE.GAME_OVER_WAIT:	Exec_GAME_OVER_WAIT();	break;
		case ACT_MODE.ERROR:			Exec_ERROR();			break;
		}

		// These advance after the handler. A mode entered during this frame's handler therefore
		// ends the frame with counter 1 and timer equal to Time.deltaTime.
		m_mode_counter++;
		m_mode_timer += Time.deltaTime;

		// m_now_time stays frozen while m_boss_dead_muteki is set.
		if( !m_boss_dead_muteki ) { m_now_time = System.DateTime.Now; }

		// This and the range checks below rely on the declared numeric order of ACT_MODE values.
		if( m_mode <= ACT_MODE.TOWER_CLEAR_WAIT ) { CActEventMgr.Exec(); }

		//
		// 行動などは、ステージのロード後のみに行う
		//
		if( m_mode >= ACT_MODE.STAGE_START && m_mode <= ACT_MODE.TOWER_CLEAR_WAIT )
		{
			ExecAction();
		}
		if( m_mode >= ACT_MODE.STAGE_START && m_mode <= ACT_MODE.RELEASE_STAGE )
		{
			ExecTimeState();	// 時間系(ゲームオーバーチェックでm_modeが変わるのでの１つ上)
		}
		ExecBgm();

		// A network abort is handled once, latched by m_abort_end, and never while in RELEASE. If
		// it comes from STAGE_START up to but not including TOWER_CLEAR_WAIT, the fade is cleared
		// and m_error_mode becomes FADE_OUT. Otherwise m_error_mode becomes RELEASE, and then the
		// mode switches to ERROR.
		if( !ActDef.act_load_param.no_server_mode )
		{
			bool net_abort = NetActMng.IsAbort();
			if( net_abort )
			{
				// エラータイプに応じてエラー画面へ遷移する
				if( !m_abort_end && m_mode != ACT_MODE.RELEASE )
				{
					m_abort_end = true;

					m_error_ok_flag = false;

					if( m_mode >= ACT_MODE.STAGE_START && m_mode < ACT_MODE.TOWER_CLEAR_WAIT )
					{
						FadeManager.SetClear();
						m_error_mode = ACT_MODE.FADE_OUT;
					}
					else
					{
						m_error_mode = ACT_MODE.RELEASE;
					}

					ChangeMode( ACT_MODE.ERROR );
				}
			}
		}
	}

	//
	// 最後に一回だけ実行したい処理
	//
	private void LateExec()
	{
		// Uses the same mode range as ExecAction in Exec, so the late action step runs only when
		// the action step does.
		if( m_mode >= ACT_MODE.STAGE_START && m_mode <= ACT_MODE.TOWER_CLEAR_WAIT )
		{
			LateExecAction();
		}
	}

	//
	// 描画
	//
	private void Draw()
	{
	}

	//____________________________________________________________________________________


	//
	// 状態変更
	//
	static private void ChangeMode( ACT_MODE next_mode )
	{
		// The mode is stored before its entry handler runs, and the counter and timer are reset
		// after it. When an entry handler calls ChangeMode itself, as Init_INIT does for FADE_IN,
		// the later mode wins and both values still end at zero.
		m_mode = next_mode;

		switch( m_mode )
		{
		case ACT_MODE.SYNC_INIT:		Init_SYNC_INIT();		break;
		case ACT_MODE.LOAD_SCENE_TBL_DATA:	Init_LOAD_SCENE_TBL_DATA();	break;
		case ACT_MODE.LOAD_SCENE_2D:	Init_LOAD_SCENE_2D();	break;
		case ACT_MODE.LOAD:				Init_LOAD();			break;
		case ACT_MODE.LOAD_STAGE:		Init_LOAD_STAGE();		break;
		case ACT_MODE.SYNC_START:		Init_SYNC_START();		break;
		case ACT_MODE.INIT:				Init_INIT();			break;
		case ACT_MODE.FADE_IN:			Init_FADE_IN();			break;
		case ACT_MODE.BOSS_IN:			Init_BOSS_IN();			break;
		case ACT_MODE.STAGE_START:		Init_STAGE_START();		break;
		case ACT_MODE.PLAY:				Init_PLAY();			break;
		case ACT_MODE.DOOR_OPEN_OUT:	Init_DOOR_OPEN_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN:		Init_DOOR_OPEN_IN();	break;
		case ACT_MODE.DOOR_OPEN_IN_FADE_OUT:	Init_DOOR_OPEN_IN_FADE_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN_CAMERA:		Init_DOOR_OPEN_IN_CAMERA();	break;
		case ACT_MODE.RELEASE_STAGE:	Init_RELEASE_STAGE();	break;
		case ACT_MODE.TOWER_CLEAR_WAIT:	Init_TOWER_CLEAR_WAIT();	break;
		case ACT_MODE.FADE_OUT:			Init_FADE_OUT();		break;
		case ACT_MODE.STAGE_FADE_OUT:	Init_STAGE_FADE_OUT();	break;
		case ACT_MODE.RELEASE:			Init_RELEASE();			break;
		case ACT_MODE.GAME_OVER_WAIT:	Init_GAME_OVER_WAIT();	break;
		case ACT_MODE.ERROR:			Init_ERROR();			break;
		}

		m_mode_counter = 0;
		m_mode_timer = 0.0f;
	}

	//
	// 遷移：無し
	//
	static private void Init_NONE()
	{

	}

	//
	// 実行：無し
	//
	static private void Exec_NONE()
	{
	}

	static private void Init_SYNC_INIT()
	{
		// The local slot is recorded through RecvSyncInitData before sending, so its own sync flag
		// is set at once. With m_dummy_event, only the outgoing copy is rewritten to index 1.
		ActEventBase event_work;

		event_work = new ActEventBase();
		event_work.id = ACT_EVENT.SYNC_INIT;
		event_work.flag = ACT_EVENT_FLAG.SEND;
		event_work.send_player_id = ActDef.m_self_id;

		int size = CActEventMgr.s_act_event_size_tbl[(int)event_work.id];
		// The buffer size comes from the event size table by event id. The buffer is freed right
		// after PushEvent returns, so it is only valid during that call.
		IntPtr buff_p = Marshal.AllocHGlobal( size );
		ActEvent_SYNC_INIT event_data;
		event_data = new ActEvent_SYNC_INIT();
		event_data.player_idx = ActDef.m_self_id;
		event_data.act_job_id = ActDef.act_load_param.player[ActDef.m_self_id].actplay_job_id;
		RecvSyncInitData( event_data );
		if( m_dummy_event )
		{
			event_work.send_player_id = 1;
			event_data.player_idx = 1;
		}
		Marshal.StructureToPtr( event_data, buff_p, false );
		CActEventMgr.PushEvent( event_work, buff_p );
		if( IntPtr.Zero != buff_p )
		{
			Marshal.FreeHGlobal( buff_p );
		}
	}
	/// <summary>
	/// Used for both local and received data. player_idx indexes the four-slot arrays without a
	/// range check, so it must be 0 to 3.
	/// </summary>
	static public void RecvSyncInitData( ActEvent_SYNC_INIT data )
	{
		int player_idx = data.player_idx;

		// 4matmulでは自分のactplay_job_idは、受信済みデータではないので、Hostのactplay_job_idを受信して来て
		// 入れる必要がある。
		ActDef.act_load_param.player[player_idx].actplay_job_id = data.act_job_id;

		m_sync_init_ok[player_idx] = 1;
	}

	//
	// 実行
	//
	static private void Exec_SYNC_INIT()
	{
		// 全員分sync_init_okが１になるまで待つ
		bool [] discon_list;
		// Looks for a slot that still blocks the sync: a flagged player who is not game over, not
		// exited, not yet synced, not disconnected and not a ghost. The first such slot breaks the
		// loop with i of 0 or more. With none, the loop ends with i at -1.
		discon_list = GetPlayerDisconnectList();
		int i;
		for( i = 3; i >= 0; i-- )
		{
			if( ActDef.act_load_param.player_flag[i] != 0
			&& m_game_over[i] == 0
			&& m_exit_flag[i] == 0
			&& m_sync_init_ok[i] == 0
			&& discon_list[i] == false
			&& ActDef.act_load_param.player[i].ghost == false
			)
			{
				break;
			}
		}
		// もしi<0なら、全員分のsync_init_okが１になっていることになる
		if( i < 0 )
		{
			ChangeMode( ACT_MODE.LOAD_SCENE_TBL_DATA );
		}
	}

	//
	// 遷移：ロード
	//
	static private void Init_LOAD_SCENE_TBL_DATA()
	{
		PerformanceChecker.PrintMemoryPerformance( "==== MEMORY LOAD TBL == " );
		ProfilerScript.GetInstance(0).Print();
	}

	//
	// 実行：ロード
	//
	private void Exec_LOAD_SCENE_TBL_DATA()
	{
		// Moves on only once Application.isLoadingLevel reports no level load in progress.
		if( !Application.isLoadingLevel )
		{
			ChangeMode( ACT_MODE.LOAD_SCENE_2D );
		}
	}

	//
	// 遷移：ロード
	//
	static private void Init_LOAD_SCENE_2D()
	{
		PerformanceChecker.PrintMemoryPerformance( "==== MEMORY LOAD 2D == " );
		ProfilerScript.GetInstance(0).Print();

		// If the resource fails to load, ActUI stays null from Start. Init_INIT checks for that
		// case.
		GameObject objActMainUIResource = ResourceManager.Load( "Action/ActMainUI" ) as GameObject;
		if( objActMainUIResource != null )
		{
			GameObject obj = UnityEngine.Object.Instantiate( objActMainUIResource ) as GameObject;
			ActUI = obj.GetComponentInChildren<ActUIControllerScript>( );

			objActMainUIResource = null;
		}
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB || ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING )
		{
			// チュートリアルは吹き出しを表示する
			GameObject objActTutorialFukidashiResource = ResourceManager.Load( "Action/ActTutorialFukidashi" ) as GameObject;
			if( objActTutorialFukidashiResource != null )
			{
				UnityEngine.Object.Instantiate( objActTutorialFukidashiResource );
			}
			objActTutorialFukidashiResource = null;
		}
	}

	//
	// 実行：ロード
	//
	private void Exec_LOAD_SCENE_2D()
	{
		if( !Application.isLoadingLevel )
		{
			PerformanceChecker.PrintMemoryPerformance( "==== MEMORY LOAD 2D_END == " );
			ProfilerScript.GetInstance(0).Print();

			ChangeMode( ACT_MODE.LOAD );
			IndicatorView.Start();
		}
	}

	//
	// 遷移：ロード
	//
	static private void Init_LOAD()
	{
	}

	//
	// 実行：ロード
	//
	private void Exec_LOAD()
	{
		// m_load_ready makes sure the coroutine starts only once. The mode moves on, after
		// m_ui.Create, once m_load_ok is true.
		if( !m_load_ready )
		{
			m_load_ready = true;
			StartCoroutine( LoadCoroutine() );
		}
		if( m_load_ok )
		{
			PerformanceChecker.PrintMemoryPerformance( "==== MEMORY LOAD 2D_CREATE_ST == " );
			ProfilerScript.GetInstance(0).Print();
			m_ui.Create();
			PerformanceChecker.PrintMemoryPerformance( "==== MEMORY LOAD 2D_CREATE_ED == " );
			ProfilerScript.GetInstance(0).Print();

			ChangeMode( ACT_MODE.LOAD_STAGE );
		}
	}

	//
	// 遷移：ロード
	//
	static private void Init_LOAD_STAGE()
	{
		// Both flags are cleared on each entry, so Exec_LOAD_STAGE starts a new load coroutine
		// every time this mode is entered.
		CEffectManager.EndEffectAll();

		m_load_stage_ready = false;
		m_load_stage_ok = false;
	}

	//
	// 実行：ロード
	//
	private void Exec_LOAD_STAGE()
	{
		if( !m_load_stage_ready )
		{
			m_load_stage_ready = true;
			StartCoroutine( LoadStageCoroutine() );
		}
		if( m_load_stage_ok )
		{
			ChangeMode( ACT_MODE.SYNC_START );
		}
	}


	static private void Init_SYNC_START()
	{
		ActEventBase event_work;

		event_work = new ActEventBase();
		event_work.id = ACT_EVENT.SYNC_START;
		event_work.flag = ACT_EVENT_FLAG.SEND;
		event_work.send_player_id = ActDef.act_load_param.self_id;

		int size = CActEventMgr.s_act_event_size_tbl[(int)event_work.id];
		IntPtr buff_p = Marshal.AllocHGlobal( size );
		ActEvent_SYNC_START event_data;
		event_data = new ActEvent_SYNC_START();
		event_data.player_idx = ActDef.act_load_param.self_id;
		RecvSyncStartData( event_data );
		if( m_dummy_event )
		{
			event_work.send_player_id = 1;
			event_data.player_idx = 1;
		}
		Marshal.StructureToPtr( event_data, buff_p, false );
		CActEventMgr.PushEvent( event_work, buff_p );
		if( IntPtr.Zero != buff_p )
		{
			Marshal.FreeHGlobal( buff_p );
		}
	}
	static public void RecvSyncStartData( ActEvent_SYNC_START data )
	{
		int player_idx = data.player_idx;
		m_sync_start_ok[player_idx] = 1;
	}

	//
	// 実行
	//
	static private void Exec_SYNC_START()
	{
		// 全員分sync_start_okが１になるまで待つ
		bool [] discon_list;
		discon_list = GetPlayerDisconnectList();
		int i;
		for( i = 3; i >= 0; i-- )
		{
			if( ActDef.act_load_param.player_flag[i] != 0
			&& m_game_over[i] == 0
			&& m_exit_flag[i] == 0
			&& m_sync_start_ok[i] == 0
			&& discon_list[i] == false
			&& ActDef.act_load_param.player[i].ghost == false
			)
			{
				break;
			}
		}
		// もしi<0なら、全員分のsync_start_okが１になっていることになる
		if( i < 0 )
		{
			// Both sync arrays are cleared for all four slots, so any later sync round starts from
			// zero.
			for( i = 3; i >= 0; i-- )
			{
				m_sync_init_ok[i] = 0;
				m_sync_start_ok[i] = 0;
			}
			ChangeMode( ACT_MODE.INIT );
		}
	}

	//
	// 遷移
	//
	static private void Init_INIT()
	{
		// Ends by switching straight to FADE_IN, so INIT never reaches its empty Exec handler.
		if( ActUI != null
		&& ActUI.m_UIManager != null )
		{
			ActUI.m_UIManager.UnlockInput();
		}

		IndicatorView.Stop();
		InitAction();
		m_force_move_lock = true;
		ChangeWndState( ACT_WND_STATE.NO_TOUCH );
		ChangeMode( ACT_MODE.FADE_IN );
		ProfilerScript.GetInstance(0).Print();
	}

	//
	// 実行
	//
	static private void Exec_INIT()
	{
	}

	//
	// 遷移
	//
	static private void Init_FADE_IN()
	{
		// Runs only the first time, guarded by m_fade_in_flag. The camera is placed from the stage
		// data of the current floor, which is found through tower_data.stage_id indexed by
		// m_kaisou.
		if( m_fade_in_flag )
		{
			// カメラ
			m_start_set_flag = false;
			m_fade_in_flag = false;
			ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
			ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );
			Vector3 ofs_pos_start = Vector3.zero;
			ofs_pos_start.Set( stage_data.cam_ofs_x, stage_data.cam_ofs_y, stage_data.cam_ofs_z );
			m_camera.SetForceCamera( stage_data.camera, ofs_pos_start, stage_data.cam_ofs_ang );
			m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
			m_camera.SetForceAngleCameraPos( m_camera.m_add_ang_y );
			m_camera.Exec( 1 );

			ActCameraData camera_now_data = ActLoadData.GetActCameraData( stage_data.camera );
			ActCameraData camera_data = ActLoadData.GetActCameraData( camera_now_data.next_id );

			// TARGET_LOCK から始まったら、ボス[0]のノードへ強制的にLOCK ONさせる
			if( camera_data.type == ACT_CAMERA_TYPE.TARGET_LOCK )
			{
				// 現状ロックオンされていない前提で無理矢理ロックオンに持ち込んでいるの注意
				if( m_boss[0] != null )
				{
					ActEnemyBossData boss_data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_boss[0].m_job );
					m_camera.m_target_chara_type_lock	= ACT_CHARA_TYPE.ENEMY_BOSS;
					m_camera.m_target_chara_idx_lock	= 0;
					m_camera.m_target_chara_lock		= m_boss[0];
					m_camera.m_target_chara_type		= ACT_CHARA_TYPE.ENEMY_BOSS;
					m_camera.m_target_chara_idx			= 0;
					m_camera.m_target_chara				= m_boss[0];
					m_camera.m_target_chara_node		= boss_data.target_node[0];
					m_player[ActDef.m_self_id].m_last_ch_type	= ACT_CHARA_TYPE.ENEMY_BOSS;
					m_player[ActDef.m_self_id].m_last_en_idx	= 0;
				}
			}

			// Both branches fade in from black over 0.2 seconds. The white-fade branch also clears
			// its flag and sets every m_next_in_flag entry.
			if( m_white_fade )
			{
				FadeManager.SetBlack();
				FadeManager.BlackIn( 0.2f );
				m_white_fade = false;

				// とりあえず強引
				for( int i = 0; i < 4; i++ )
				{
					m_next_in_flag[i] = true;
				}
			}
			else
			{
				FadeManager.SetBlack();
				FadeManager.BlackIn( 0.2f );
			}
			// For DENGEKI staging the 2D UI is hidden here, and Init_STAGE_START turns it back on.
			if( stage_data.enshutu == ACT_ENSHUTU_TYPE.DENGEKI )
			{
				m_ui.Set2dOff();
			}
		}
	}

	//
	// 実行
	//
	static private void Exec_FADE_IN()
	{
		// フェードインの開始タイミングで次に移る、オープニングムービーも併設したいため
		if( m_mode_timer > 0.0f )
		{
			ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
			ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );
			if( stage_data.enshutu == ACT_ENSHUTU_TYPE.DENGEKI )
			{
				ChangeMode( ACT_MODE.BOSS_IN );
			}
			else
			{
				ChangeMode( ACT_MODE.STAGE_START );
			}
		}
	}

	//
	// 遷移
	//
	static private void Init_BOSS_IN()
	{
		// この状態に遷移した時だけ処理走らせる
		if( m_stage_set.m_kaisou - 1 < 0 ) { return; }
		if( m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou - 1] != null )
		{
			MonoBehaviour door = m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou - 1].GetComponent<MonoBehaviour>();
			if( door )
			{
				MeshRenderer[] tran_list = door.GetComponentsInChildren<MeshRenderer>();
				foreach( MeshRenderer tran in tran_list )
				{
					tran.enabled = true;
				}
			}
		}
	}

	//
	// 実行
	//
	static private void Exec_BOSS_IN()
	{
		// Stays in BOSS_IN until the camera animation stops playing.
		if( !m_camera.animation.isPlaying ) { ChangeMode( ACT_MODE.STAGE_START ); }
	}

	//
	// 遷移
	//
	static private void Init_STAGE_START()
	{
		// Turns the camera to face along the local player's rotation before the battle sign and
		// sound play.
		m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
		m_camera.SetForceAngleCameraPos( m_camera.m_add_ang_y );

		// サインバトル
		GameObject obj = GameObject.Find( "SignBattle" );
		SignAnimationScript sign = obj.GetComponent<SignAnimationScript>();
		if( sign )
		{
			sign.Play();
		}

		// バトルのSE
		ActDef.SOUND_PlaySE_NoPos( ACT_SE_ID.JIN_001 );

		// ボリュームを下げてアナウンスを楽に聞こえるように
		m_bgm_volume = 0.2f;
		// BGM drops to 0.2, and m_bgm_volume_timer is set to 2.0 next to it.
		BGMManager.SetVolume( m_bgm_volume );
		m_bgm_volume_timer = 2.0f;


		// HP_BAR
		ActTowerData tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
		ActStageData stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );
		ActPlacementData place_data = ActLoadData.GetActPlacementData( stage_data.placement_id );

		// The HP bar follows boss slot 0 of the stage placement. Its target node is the boss's
		// first target node, and both are NONE when that slot has no AI.
		if( place_data.boss[0].ai_id != ACT_ENB_AI.NONE )
		{
			ActAiEnbData aienb_data = ActLoadData.GetActEnemyBossAiData( place_data.boss[0].ai_id );
			ActEnemyBossData data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)aienb_data.job_id );
			m_ui.SetWindowInfo( ((ACT_ENB_JOB)aienb_data.job_id) );
			m_ui.m_target_node = data.target_node[0];
		}
		else
		{
			m_ui.SetWindowInfo( ACT_ENB_JOB.NONE );
			m_ui.m_target_node = ACT_NODE.NONE;
		}

		ChangeWndState( ACT_WND_STATE.NONE );
		m_ui.Set2dOn();
	}

	//
	// 実行：ロード
	//
	static private void Exec_STAGE_START()
	{
		// Movement locks set during INIT are released here, one frame before PLAY.
		m_force_move_lock = false;
		for( int i = 0; i < 4; i++ )
		{
			m_force_move_lock_pl[i] = false;
		}

		ChangeMode( ACT_MODE.PLAY );
	}

	//
	// 遷移
	//
	static private void Init_PLAY()
	{
		// とりあえず現状トレジャーボックスのフラグをオンに設定する
		m_stage.SetFlagTreBox();
		m_stage.SetFlagHealStone();
	}
}
