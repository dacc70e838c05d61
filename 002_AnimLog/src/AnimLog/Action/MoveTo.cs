/*
 * Walks the group in a straight line toward m_Target over m_Dulation seconds, scaled by the
 * playback rate, then sets it back to idle. StopPoint is also used by the bullet and charge
 * actions to stop short of their target.
 */
using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 陣を歩かせて目標地点へ移動する（目標の手前 m_Radius で止まる）。m_Dulation 秒で着く。
/// </summary>
public class MoveTo : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public Vector3 m_Target;
	public float m_Radius;
	public float m_Dulation;

	protected Vector3 m_From;
	protected Vector3 m_To;
	protected float m_Elapsed;

	public MoveTo() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_From = m_Group.transform.position;
		m_To = StopPoint(m_From, m_Target, m_Radius);
		m_Elapsed = 0.0f;
		m_Group.Act_Walk();
		ApplayPlaybackRate(m_Group);
	}

	/** from から target へ向かい、target の手前 radius で止まる地点 */
	public static Vector3 StopPoint(Vector3 from, Vector3 target, float radius)
	{
		// Example: from (0,0,0) to (10,0,0) with radius 2 gives length 10, so the result is 10
		// minus 2 along x, which is (8,0,0).
		Vector3 dir = target - from;
		float len = dir.magnitude;
		// Returning early also means dir is never divided by zero when from and target are the
		// same point and the radius is not negative.
		if(len <= radius) return from;
		return target - dir / len * radius;
	}

	public override void Update()
	{
		if(m_Group == null) return;

		// Unlike Charge, there is no per-action rate; only the playback rate changes the speed.
		m_Elapsed += Time.deltaTime * m_PlaybackRate;
		// A duration of zero or less moves the group straight to the end and sets it to idle on
		// the first Update.
		float t = (m_Dulation > 0.0f) ? Mathf.Clamp01(m_Elapsed / m_Dulation) : 1.0f;
		m_Group.transform.position = Vector3.Lerp(m_From, m_To, t);
		if(t >= 1.0f) {
			m_Group.Act_Idle();
			m_Group = null;
		}
	}

	public override bool Done()
	{
		return m_Group == null;
	}

	public override void Clear(){
		m_Group = null;
	}
}

} // end namespace AnimLog.Action
