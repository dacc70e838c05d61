/*
 * Static state and helpers shared by the whole game. Init rebuilds the simulation and result
 * objects for a run from act_load_param, so the load parameters must be filled before it is
 * called. The sound helpers turn an ACT_SE_ID into a name through a table and get the instance
 * from SEManager.
 */
using UnityEngine;

/// <summary>
/// Shared definitions of the action game: table sizes, the run's load parameters, what the
/// simulation keeps, the pad state, random numbers, maths helpers and sound.
/// </summary>
public class ActDef
{
	/// <summary>
	/// CLIENT_MAX sizes ActLoadParam's player arrays. KAISOU_MAX, PLACE_STAGE_MAX and
	/// PLACE_ENEMY_MAX are the three dimensions of its place_enemy array.
	/// </summary>
	public const int	CLIENT_MAX				= 4;		// 同時プレイ人数
	public const int	ENEMY_COUNT_MAX			= 30;		// 雑魚敵の最大数
	public const int	STAGE_ENEMY_BOSS_MAX	= 5;		// ボスの最大数
	public const int	SKILL_ITEM_MAX			= 7;		// スキルアイテムの種類
	public const int	KAISOU_MAX				= 30;		// 塔の階数の最大
	public const int	PLACE_STAGE_MAX			= 3;		// フロアの配置枠
	public const int	PLACE_ENEMY_MAX			= 8;		// 配置枠ごとの雑魚敵
	public const float	DAMAGE_YUKA_TIME		= 1.0f;		// 床ダメージの間隔（秒、60フレーム）

	public static int				m_self_id				= 0;			// 自分のプレイヤー番号
	public static ActLoadParam		act_load_param			= new ActLoadParam();
	public static bool				act_load_param_set_flag	= false;		// 読み込みパラメータが外から設定された
	public static ActSimData		act_sim_data			= new ActSimData();
	public static ActResultParam	act_result_param		= new ActResultParam();
	public static ActPad			m_act_pad				= new ActPad();
	public static bool				m_exit_button_flag		= false;		// 退出ボタンが押された
	public static int				m_bp_end				= 0;			// ボス同期攻撃の終了を知らせたプレイヤー（ビット）
	public static Vector3			m_controler				= Vector3.zero;	// スティックの向き

	/// <summary>
	/// One default-seeded generator shared by every caller, so its sequences cannot be replayed
	/// from one run to the next.
	/// </summary>
	private static System.Random	s_rand					= new System.Random();

	//--------------------------------------------------
	//	読み込みパラメータから自分の番号とシミュレーションの値を作る
	public static void Init()
	{
		// Init makes new sim and result objects rather than clearing them, so a reference kept
		// from the last run still sees the old data.
		m_self_id = act_load_param.self_id;
		act_sim_data = new ActSimData();
		act_result_param = new ActResultParam();
		// The pad object is kept, and only its button arrays are reset.
		m_act_pad.ButtonClear();
		m_exit_button_flag = false;
		m_bp_end = 0;
	}

	//--------------------------------------------------
	public static void DEBUG_BREAK()
	{
		Debug.LogError("ActDef.DEBUG_BREAK");
	}

	//--------------------------------------------------
	public static int ACT_RAND_I()
	{
		// Next excludes its upper bound, so results run from 0 to int.MaxValue - 1.
		return s_rand.Next(0, int.MaxValue);
	}

	//--------------------------------------------------
	public static void SetControler(Vector3 dir)
	{
		m_controler = dir;
	}

	//--------------------------------------------------
	public static float ActAbsF(float val)					{ return Mathf.Abs(val); }
	public static float ActSqrt(float val)					{ return Mathf.Sqrt(val); }
	public static float ActSin(float rad)					{ return Mathf.Sin(rad); }
	public static float ActCos(float rad)					{ return Mathf.Cos(rad); }
	public static float ActATan2(float y, float x)			{ return Mathf.Atan2(y, x); }
	/// <summary>
	/// Rad2Deg is 180/π, so π/2 gives 90.
	/// </summary>
	public static float RADtoDEG(float rad)					{ return rad * Mathf.Rad2Deg; }
	public static float Clampf(float val, float min, float max)	{ return Mathf.Clamp(val, min, max); }
	/// <summary>
	/// For example, Clampi(12, 0, 10) gives 10 and Clampi(-3, 0, 10) gives 0.
	/// </summary>
	public static int Clampi(int val, int min, int max)		{ return Mathf.Clamp(val, min, max); }

	//--------------------------------------------------
	//	効果音（位置あり）
	public static void SOUND_PlaySE(ACT_SE_ID id, Vector3 pos)
	{
		GameObject obj = GetSE(id);
		if (obj == null) {
			return;
		}
		obj.transform.position = pos;
		AudioSource source = obj.GetComponent<AudioSource>();
		if (source != null) {
			source.Play();
		}
	}

	//--------------------------------------------------
	//	効果音（位置なし）
	public static void SOUND_PlaySE_NoPos(ACT_SE_ID id)
	{
		GameObject obj = GetSE(id);
		if (obj == null) {
			return;
		}
		AudioSource source = obj.GetComponent<AudioSource>();
		if (source != null) {
			source.Play();
		}
	}

	//--------------------------------------------------
	private static GameObject GetSE(ACT_SE_ID id)
	{
		// With sound off this returns null, and both play helpers treat null as nothing to play.
		if (act_load_param.is_sound_off) {
			return null;
		}
		int index = (int)id;
		// The enum value indexes the name table directly, so the order of ACT_SE_ID must match
		// s_act_se_name_tbl. An id outside the table plays nothing.
		if (index < 0 || index >= CActSeName.s_act_se_name_tbl.Length) {
			return null;
		}
		return SEManager.GetSEInstance(CActSeName.s_act_se_name_tbl[index]);
	}
}
