/*
 * Keeps a fixed pool of flying-shot slots and runs their lifetime. SetFlyData claims the first
 * slot not in PLAY and returns its index. Exec counts down an optional start delay in seconds,
 * then advances frame in 60fps units until it passes the last hit end frame of the shot's attack.
 * Event_FLY_HIT_COUNT or ClearFlyData can free slots early. Freeing only resets flag, so a slot's
 * other fields stay until the slot is reused.
 */
using UnityEngine;

/// <summary>
/// Flying shots of the action game (arrows, magic balls, heals thrown). SetFlyData puts a shot in a
/// free slot of m_fly_data; Exec advances each playing shot one 60fps frame at a time and ends it when
/// the hits of its attack are over; a hit (Event_FLY_HIT_COUNT) ends it at once.
/// </summary>
public class CActFlyManager
{
	/// <summary>
	/// Pool size; when all 32 slots are in PLAY, SetFlyData returns -1 and the shot is not made.
	/// </summary>
	public static int		ACT_FLY_DATA_MAX		= 32;
	public static int		DEBUG_SPHERE_MAX		= 5;
	public static int		ACT_FLY_MOT_ALL_OK		= -1;		// モーションによらず有効

	/// <summary>
	/// Null until Create; every slot object is made once there and reused afterwards.
	/// </summary>
	public static ActFlyData[]	m_fly_data = null;

	//--------------------------------------------------
	public static void Create()
	{
		m_fly_data = new ActFlyData[ACT_FLY_DATA_MAX];
		GameObject sphere = null;
		// The sphere prefab loads only when DBGPRM exists and its DEBUG_SPHERE option is set;
		// otherwise each slot gets an array of five nulls.
		if (ActMain.DBGPRM != null && ActMain.DBGPRM.DEBUG_SPHERE) {
			sphere = ResourceManager.Load(ActLoadData.GetFilePath(ACT_MDL_ID.DEBUGSPHERE)) as GameObject;
		}
		for (int i = 0; i < m_fly_data.Length; i++) {
			m_fly_data[i] = new ActFlyData();
			// デバッグ表示の球（当たりの数だけ）
			m_fly_data[i].m_debug_sphere = new GameObject[DEBUG_SPHERE_MAX];
			// The sphere != null test skips instancing when there is no prefab; with one, 32 × 5 =
			// 160 spheres are made and hidden.
			for (int j = 0; sphere != null && j < DEBUG_SPHERE_MAX; j++) {
				m_fly_data[i].m_debug_sphere[j] = Object.Instantiate(sphere) as GameObject;
				m_fly_data[i].m_debug_sphere[j].renderer.enabled = false;
			}
		}
	}

	//--------------------------------------------------
	public static void Init()
	{
		if (m_fly_data == null) {
			Create();
		}
		// Resets state but keeps the slot objects and their spheres, so Init can run between games
		// without reallocating.
		foreach (ActFlyData fly in m_fly_data) {
			fly.flag = ACT_FLY_FLAG.NONE;
			fly.frame = 0.0f;
			fly.wait_time = 0.0f;
		}
	}

	//--------------------------------------------------
	public static ActAttackFlyData GetActAttackFlyData(ACT_CHARA_TYPE owner_type, int fly_id)
	{
		// Looks up by fly_id alone; owner_type plays no part in the result.
		return ActLoadData.GetActAttackFlyData(fly_id);
	}

	//--------------------------------------------------
	//	飛び道具を出す。空きがなければ出さない（-1を返す）
	public static int SetFlyData(ACT_CHARA_TYPE owner_type, int owner_idx, ACT_CHARA_TYPE shoot_type, int oya_idx,
								int fly_id, Vector3 pos, float rot_y, int attack_id, int attack_uniq,
								int mot_ok, int wait_frame, ACT_PL_SKILL skill_id)
	{
		if (m_fly_data == null) {
			Create();
		}
		for (int i = 0; i < m_fly_data.Length; i++) {
			ActFlyData fly = m_fly_data[i];
			if (fly.flag == ACT_FLY_FLAG.PLAY) {
				continue;
			}
			// The first slot not in PLAY is taken, so lower indices fill first; the index returned
			// is the one Event_FLY_HIT_COUNT's fly_idx addresses.
			fly.flag = ACT_FLY_FLAG.PLAY;
			fly.owner_type = owner_type;
			fly.owner_idx = owner_idx;
			fly.fly_id = fly_id;
			fly.pos = pos;
			fly.rot_y = rot_y;
			fly.attack_id = attack_id;
			fly.attack_uniq = attack_uniq;
			fly.skill_id = skill_id;
			fly.frame = 0.0f;
			// Converts a delay in 60fps frames to seconds: 30 gives 0.5, and zero or a negative
			// value gives no wait.
			fly.wait_time = (wait_frame > 0 ? wait_frame / 60.0f : 0.0f);
			return i;
		}
		return -1;
	}

	//--------------------------------------------------
	//	そのキャラの飛び道具を全部消す
	public static void ClearFlyData(ACT_CHARA_TYPE owner_type, int owner_idx)
	{
		if (m_fly_data == null) {
			return;
		}
		foreach (ActFlyData fly in m_fly_data) {
			// A shot is freed only when both owner type and owner index match; one with the same
			// index but another type stays.
			if (fly.flag == ACT_FLY_FLAG.PLAY && fly.owner_type == owner_type && fly.owner_idx == owner_idx) {
				fly.flag = ACT_FLY_FLAG.NONE;
			}
		}
	}

	//--------------------------------------------------
	public static void Exec()
	{
		if (m_fly_data == null) {
			return;
		}
		// Scales real frame time to 60fps units: at 30fps deltaTime is about 0.033, so frame grows
		// by about 2 per call.
		float add_frame = Time.deltaTime * 60.0f;
		foreach (ActFlyData fly in m_fly_data) {
			if (fly.flag != ACT_FLY_FLAG.PLAY) {
				continue;
			}
			// During the wait frame does not advance, and the call that brings wait_time to zero
			// or below still skips advancing, so the leftover time is not carried over.
			if (fly.wait_time > 0.0f) {
				fly.wait_time -= Time.deltaTime;
				continue;
			}
			fly.frame += add_frame;
			// Frees the slot once frame passes the last hit end: with a largest end_f of 40 at
			// 60fps the shot lasts 41 advancing calls. With no attack data the end is 0 and the
			// shot ends on its first advancing call.
			if (fly.frame > GetEndFrame(fly)) {
				fly.flag = ACT_FLY_FLAG.NONE;
			}
		}
	}

	//--------------------------------------------------
	//	攻撃のヒットが全部終わるフレーム
	private static int GetEndFrame(ActFlyData fly)
	{
		// The largest end_f among the attack's hits, starting from 0, so missing data, or hits
		// with no positive end, give 0.
		int end_f = 0;
		ActAttackData at_data = CActCharaBase.GetActAttackData(fly.owner_type, fly.attack_id);
		if (at_data == null || at_data.hit == null) {
			return end_f;
		}
		foreach (int hit_id in at_data.hit) {
			ActAttackHitData hit = CActCharaBase.GetActAttackHitData(fly.owner_type, hit_id);
			if (hit != null && hit.end_f > end_f) {
				end_f = hit.end_f;
			}
		}
		return end_f;
	}

	//--------------------------------------------------
	//	当たった飛び道具は消える
	public static void Event_FLY_HIT_COUNT(ActEventBase ev_base, ActEvent_FLY_HIT_COUNT data)
	{
		// An index outside the pool is ignored instead of throwing.
		if (m_fly_data == null || data.fly_idx < 0 || data.fly_idx >= m_fly_data.Length) {
			return;
		}
		m_fly_data[data.fly_idx].flag = ACT_FLY_FLAG.NONE;
	}
}
