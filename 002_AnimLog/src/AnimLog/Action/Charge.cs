/*
 * Runs the group in a straight line toward the target in DURATION seconds, divided by m_Rate and
 * the playback rate. The group walks while it runs and is set back to idle when it arrives. With
 * no group set, the action ends at once.
 */
using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 突撃：陣を目標の手前 m_Radius まで走らせる。m_Rate が大きいほど速い。
/// </summary>
public class Charge : BaseAction
{
	/** 等速で走りきる秒数 */
	public const float DURATION = 0.3f;

	public AnimLogGroupMonsterScript m_Group;
	public Vector3 m_Target;
	public float m_Radius;
	public float m_Rate = 1.0f;

	protected Vector3 m_From;
	protected Vector3 m_To;
	protected float m_Elapsed;

	public Charge() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_From = m_Group.transform.position;
		// Stops short of the target; if the target is already within m_Radius, the group stays
		// where it is.
		m_To = MoveTo.StopPoint(m_From, m_Target, m_Radius);
		m_Elapsed = 0.0f;
		m_Group.Act_Walk();
		ApplayPlaybackRate(m_Group);
	}

	public override void Update()
	{
		if(m_Group == null) return;

		// m_Rate is floored at 0.01 so the charge always ends; m_Rate 2 at playback rate 1
		// finishes in 0.15 s.
		m_Elapsed += Time.deltaTime * m_PlaybackRate * Mathf.Max(m_Rate, 0.01f);
		float t = Mathf.Clamp01(m_Elapsed / DURATION);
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
