/*
 * Each Play creates a GameObject with a new ParticleSystem under the manager object and puts it in
 * the first empty slot of a shared static list, or at its end. Callers keep the slot index and a
 * unique number, and GetWork hands back a slot only while both its effect id and its unique number
 * still match. Exec frees slots whose particles have died, EndEffect frees a slot at once and
 * destroys its object after the fade, and Init and EndEffectAll empty the whole list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the action game's effects. Each effect played gets a work slot, told apart by its index
/// and a unique number, so a handle kept by a caller stops matching once its slot is reused.
/// </summary>
public class CEffectManager : MonoBehaviour
{
	private class EffectWork
	{
		public	ACT_EFFECT		id;
		public	int				unique;
		public	GameObject		obj;
		public	ParticleSystem	ps;
	}

	public	static	bool					m_load_end = false;		//	ロード終了フラグ

	private	static	CEffectManager			s_instance = null;
	private	static	List<EffectWork>		s_work = new List<EffectWork>();
	/// <summary>
	/// Counter for handles: Init resets it to 0 and Play pre-increments it, so the first effect
	/// after Init gets 1.
	/// </summary>
	private	static	int						s_unique = 0;

	/// <summary>
	/// EndEffect counts its fade in frames at 30 per second: a fade of 15 destroys the object after
	/// 0.5 seconds.
	/// </summary>
	private	const	float	FRAME_SEC = 1.0f / 30.0f;		//	フェードはフレーム数（30fps）

	//--------------------------------------------------
	//	マネージャを作り、ロード終了を知らせる
	public static void CreateInstance()
	{
		m_load_end = false;
		// Only one manager object is made; later calls reuse it.
		if (s_instance == null) {
			GameObject obj = new GameObject("CEffectManager");
			s_instance = obj.AddComponent<CEffectManager>();
		}
		// 先読みするエフェクトはないので、作ればロード終了
		m_load_end = true;
	}

	//--------------------------------------------------
	public static void Init()
	{
		// Every effect object is destroyed and the slot list emptied, then the unique counter
		// restarts from 0.
		EndEffectAll();
		s_unique = 0;
	}

	//--------------------------------------------------
	//	終わったエフェクトを片付ける
	public static void Exec()
	{
		for (int i = 0; i < s_work.Count; i++) {
			EffectWork work = s_work[i];
			if (work != null && !IsAlive(work)) {
				if (work.obj != null) {
					Destroy(work.obj);
				}
				// The slot is set to null rather than removed, so indexes held by other handles
				// keep pointing at their effects.
				s_work[i] = null;
			}
		}
	}

	//--------------------------------------------------
	//	ループ再生。終了は EndEffect で
	public static void SetEffect(ref int _index, ref int _unique, ACT_EFFECT _id, Vector3 _pos, Quaternion _rot)
	{
		EffectWork work = Play(_id, _pos, _rot, true);
		// The handle is the slot index plus the unique number, written back through the ref
		// arguments.
		_index = s_work.IndexOf(work);
		_unique = work.unique;
	}

	//--------------------------------------------------
	//	一回だけ再生（Y軸の角度指定）
	public static void SetEffectOneshot(ACT_EFFECT _id, Vector3 _pos, float _ang_y)
	{
		Play(_id, _pos, Quaternion.Euler(0, _ang_y, 0), false);
	}

	//--------------------------------------------------
	public static void SetPos(ACT_EFFECT _id, int _index, int _unique, Vector3 _pos)
	{
		EffectWork work = GetWork(_id, _index, _unique);
		if (work != null) {
			work.obj.transform.position = _pos;
		}
	}

	//--------------------------------------------------
	public static void SetPosRot(ACT_EFFECT _id, int _index, int _unique, Vector3 _pos, Quaternion _rot)
	{
		EffectWork work = GetWork(_id, _index, _unique);
		if (work != null) {
			work.obj.transform.position = _pos;
			work.obj.transform.rotation = _rot;
		}
	}

	//--------------------------------------------------
	public static void SetOffsetScale(ACT_EFFECT _id, int _index, int _unique, Vector3 _scale)
	{
		EffectWork work = GetWork(_id, _index, _unique);
		if (work != null) {
			work.obj.transform.localScale = _scale;
		}
	}

	//--------------------------------------------------
	public static void SetPlaySpeed(ACT_EFFECT _id, int _index, int _unique, float _speed)
	{
		EffectWork work = GetWork(_id, _index, _unique);
		if (work != null) {
			work.ps.playbackSpeed = _speed;
		}
	}

	//--------------------------------------------------
	//	ハンドルが古い（枠が使い回された）場合も終了扱い
	public static bool IsEndEffect(ACT_EFFECT _id, int _index, int _unique)
	{
		EffectWork work = GetWork(_id, _index, _unique);
		// A stale or unknown handle counts as ended, as does an effect whose particles have died.
		return (work == null || !IsAlive(work));
	}

	//--------------------------------------------------
	//	止めて、フェード（フレーム数）の後に消す
	public static void EndEffect(ACT_EFFECT _id, int _index, int _unique, int _fade)
	{
		EffectWork work = GetWork(_id, _index, _unique);
		if (work == null) {
			return;
		}
		// Stopping lets the live particles play out; the object is destroyed after _fade frames,
		// while the slot is freed now and can be reused before then.
		work.ps.Stop();
		Destroy(work.obj, _fade * FRAME_SEC);
		s_work[_index] = null;
	}

	//--------------------------------------------------
	public static void EndEffectAll()
	{
		for (int i = 0; i < s_work.Count; i++) {
			if (s_work[i] != null && s_work[i].obj != null) {
				Destroy(s_work[i].obj);
			}
		}
		s_work.Clear();
	}

	//--------------------------------------------------
	private static EffectWork Play(ACT_EFFECT _id, Vector3 _pos, Quaternion _rot, bool _loop)
	{
		EffectWork work = new EffectWork();
		work.id = _id;
		work.unique = ++s_unique;
		work.obj = new GameObject(_id.ToString());
		if (s_instance != null) {
			work.obj.transform.parent = s_instance.transform;
		}
		work.obj.transform.position = _pos;
		work.obj.transform.rotation = _rot;
		work.ps = work.obj.AddComponent<ParticleSystem>();
		work.ps.loop = _loop;
		work.ps.Play();

		// 空いている枠を使う
		int index = s_work.IndexOf(null);
		// With no free slot the list grows; otherwise a freed slot is reused, and the new unique
		// number keeps old handles to that slot from matching.
		if (index < 0) {
			s_work.Add(work);
		} else {
			s_work[index] = work;
		}
		return work;
	}

	//--------------------------------------------------
	private static EffectWork GetWork(ACT_EFFECT _id, int _index, int _unique)
	{
		if (_index < 0 || _index >= s_work.Count) {
			return null;
		}
		EffectWork work = s_work[_index];
		// An out-of-range index, an empty slot, a different effect id or a different unique number
		// all give null.
		if (work == null || work.id != _id || work.unique != _unique) {
			return null;
		}
		return work;
	}

	//--------------------------------------------------
	private static bool IsAlive(EffectWork _work)
	{
		// An effect whose object or particle system has been destroyed counts as dead.
		return (_work.obj != null && _work.ps != null && _work.ps.IsAlive());
	}

	//--------------------------------------------------
	void OnDestroy()
	{
		// Only the registered instance clears the shared state, so destroying any other
		// CEffectManager leaves it alone.
		if (s_instance == this) {
			s_instance = null;
			s_work.Clear();
			m_load_end = false;
		}
	}
}
