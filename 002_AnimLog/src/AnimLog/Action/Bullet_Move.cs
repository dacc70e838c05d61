/*
 * Moves a bullet from m_From toward m_To: Start creates the bullet and works out where it stops,
 * Update moves it a little each frame, and the action is done once the bullet is destroyed. If
 * there is no prefab for m_EffectType, nothing appears and the action ends at once.
 */
using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 弾の移動：効果タイプの弾を m_From から m_To の手前 m_Radius まで m_Dulation 秒で飛ばす。
/// </summary>
public class Bullet_Move : BaseAction
{
	public Vector3 m_From;
	public Vector3 m_To;
	public float m_Radius;
	public float m_Dulation;
	public int m_EffectType;
	public float m_Rate = 1.0f;

	protected GameObject m_Instance;
	protected Vector3 m_End;
	protected float m_Elapsed;

	public Bullet_Move() {
	}

	public override void Start()
	{
		// Pick returns null when the prefab list is missing or m_EffectType is outside it, so an
		// unknown effect type simply shows no bullet.
		GameObject prefab = AnimLogPropertiesScript.Pick(m_Components.m_Properties.Effects.m_PrefabBullets, m_EffectType);
		if(prefab == null) return;

		m_Instance = Object.Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(m_Instance);
		// The end point is worked out once here, so a later change to m_To or m_Radius does not
		// affect a flight that has already started.
		m_End = MoveTo.StopPoint(m_From, m_To, m_Radius);
		m_Instance.transform.position = m_From;
		m_Elapsed = 0.0f;
		ApplayPlaybackRate(m_Instance);
	}

	public override void Update()
	{
		if(m_Instance == null) return;

		// m_Rate is floored at 0.01 so a zero or negative rate still finishes; with m_Dulation
		// 0.5, m_Rate 2 and playback rate 1 the flight takes 0.25 s.
		m_Elapsed += Time.deltaTime * m_PlaybackRate * Mathf.Max(m_Rate, 0.01f);
		// A duration of zero or less sets t to 1, so the bullet lands and is destroyed on the
		// first Update.
		float t = (m_Dulation > 0.0f) ? Mathf.Clamp01(m_Elapsed / m_Dulation) : 1.0f;
		m_Instance.transform.position = Vector3.Lerp(m_From, m_End, t);
		if(t >= 1.0f) {
			Object.Destroy(m_Instance);
			m_Instance = null;
		}
	}

	public override bool Done()
	{
		return m_Instance == null;
	}

	public override void Clear(){
		if(m_Instance){
			Object.Destroy(m_Instance);
			m_Instance = null;
		}
	}
}

} // end namespace AnimLog.Action
