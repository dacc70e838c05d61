using System;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

#if true//(CALC__)
/// <summary>
/// メインゲーム進行Classs
/// </summary>
public partial class ActMain : MonoBehaviour
{
	protected const float FLOOR_CLEAR_TIME = 3600.0f;	//１Ｆクリア制限時間
	protected const float RAID_FLOOR_TIME = 120.0f; // 2*60	//レイド階の制限時間
	protected const float ACT_FORCE_NEXT_TIME = 10.0f;	// 画面戻らなかったら戻す時間
	//=====================================================================
	//モジュール
	//=====================================================================
	public static ActDebugParam					DBGPRM;			///<デバック用パラメータ
	public static ActControlParam				CTLPRM;			///<操作設定
	public static ActUIControllerScript			ActUI;
	public static CActMainUI					m_ui;			///<ゲームUI
	public static CActPlayer []					m_player;		///<プレイヤー
	public static CActEnemy []					m_enemy;		///<敵
	public static CActEnemyBoss []				m_boss;			///<ボス
	public static ActCamera						m_camera;		///<カメラ
	public static CActStage						m_stage;		///<ステージ情報
	public static ActStageSet					m_stage_set;	///<ステージセッティングデータ
	protected static ActStageDoorSet			m_stage_door_set;///<ステージドアのオブジェクト記録
	//------
	protected static float						m_bgm_volume_timer = 0.0f;
	protected static float						m_bgm_volume = 1.0f;
	public static ACT_WND_STATE					m_wnd_state = ACT_WND_STATE.OK;
	// メインゲーム進行関連の変数
	public static ACT_MODE						m_mode = ACT_MODE.SETTING;						///<進行
	public static int []						m_shutugen_se = {-1,-1,-1,-1};					///<出現エフェクト予約
	static ACT_EN_AI							m_enemy_ai_set = ACT_EN_AI.NONE;				///<敵AIセット
	public static bool[]						m_next_in_flag;									///<次フロアに到着した
	public static bool							m_abort_end = false;							///<中断終了
	static bool									m_force_move_lock = false;						// カメラ強制移動ロック
	static bool[]								m_force_move_lock_pl = {false,false,false,false};			// カメラ強制移動ロック
	public static int							m_mode_counter = 0;								// 進行モード別カウンター
	static float								m_mode_timer=0;									// 進行モード別カウンター
	static bool 								m_start_set_flag = false;						// スタートセットぶんは飛ばす(起動時にはあるのでそのぶんは飛ばす)
	static bool 								m_fade_in_flag = false;							// ネクスト時の待ち
	static float 								m_next_in_fade_time = 0;						// 次フロアでのフェード＆カウント開始までの時間（何かと重なった時しかいいと思われない）
	static ACT_NEXT_IN_STATE					m_next_in_state = ACT_NEXT_IN_STATE.OK;					// 右記フロアに入った時の処理
	static int []								m_sync_init_ok;									// 共有初期化
	static int []								m_sync_start_ok;								// 全員が準備出来て開始
	public static int [] 						m_game_over;									// ゲームオーバー
	public static int [] 						m_setudan_end;									// 接断終了
	static int [] 								m_continue_wait;								// コンティニュー確認待ち
	public static int [] 						m_exit_flag;									// 退出終了
	static ACT_CLEAR_TYPE						m_clear_type=ACT_CLEAR_TYPE.NORMAL;				// クリアタイプ
	public static bool							m_dummy_event = false;							// ダミーイベント発生(ボスフロアタイミング)
	static bool 								m_white_fade = false;							// フェード予約
	static float								m_force_next_timer = 0.0f;						// 強制戻し時間
	static bool									m_load_ready = false;							// リソース読み込み完了通達
	static bool									m_load_ok = false;								// リソース読み込み最終完了
	static bool									m_load_stage_ready = false;						// ステージ別リソース読み込み完了通達
	static bool									m_load_stage_ok = false;						// ステージ別リソース読み込み最終完了
	public static bool							m_sim_param_ok = false;							// シミュレーターでのパラメータ読み込み完了
	public static System.DateTime				m_now_time;										// 現在の時間
	public static ACT_TIME_STATE				m_time_state;									// 現在の時間帯
	public static float							m_time_draw_timer = 0.0f;						// 視界の明るさに使ってるタイマー
	public static bool							m_debug_camera_tgt_en=true;						// ローカルプレイヤーのカメラフォーカスを有効化するか
	public static bool							m_error_ok_flag;								// エラー確認ＯＫ
	public static ACT_MODE						m_error_mode;									// エラー前モード
	public static bool							m_kaisou_plus = false;							// 開始のフロアからプラス何階しただけか？
	public static bool							m_boss_dead_muteki = false;						// ボスの死亡中の無敵
	public static bool							m_raid_leave = false;							// レイドロボ討伐途中撤退

	static Vector3 posErrorDialog;
	static bool m_revival_yoyaku = false;
	public static bool m_is_raid_boss = false;

	static Action delegateBackKey;
}
#endif
