/*
 * Plays the group's hit motion and places a hit effect on the group at the same time. Each part
 * ends on its own: the group goes back to idle when its motion stops, and the effect is destroyed
 * when it stops playing. The action is done only when both have ended. If there is no hit prefab,
 * only the motion plays.
 */
using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 被弾：陣の被弾モーションと被弾位置のヒットエフェクト。
/// </summary>
public class DamageHit : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	/** 攻撃タイプ */
	public int m_Type;
	/** ダメージレート（1.0 が等倍、大きいほどエフェクトも大きい） */
	public float m_DamageRate = 1.0f;

	protected GameObject m_Instance;

	public DamageHit() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Group.Act_DamageHit();
		ApplayPlaybackRate(m_Group);

		GameObject prefab = m_Components.m_Properties.Effects.m_PrefabHit;
		if(prefab != null) {
			m_Instance = Object.Instantiate(prefab) as GameObject;
			// The effect is parented to the group, so it follows the group's movement and is
			// removed along with the group's object.
			m_Instance.transform.parent = m_Group.gameObject.transform;
			m_Instance.transform.localPosition = m_Group.GetHitEffectPos();
			// m_DamageRate scales the particles, so 2.0 gives an effect twice the normal size.
			Util.ScaleParticles(m_Instance, m_DamageRate);
			ApplayPlaybackRate(m_Instance);
		}
	}

	public override void Update()
	{
		if(m_Group != null && m_Group.isActing == false) {
			m_Group.Act_Idle();
			m_Group = null;
		}
		// The effect counts as finished only when neither its particles nor its animation are
		// still playing.
		if(m_Instance != null && Utl.isPlayingParticle(m_Instance) == false && Utl.isPlaying(m_Instance) == false) {
			Object.Destroy(m_Instance);
			m_Instance = null;
		}
	}

	public override bool Done()
	{
		return m_Group == null && m_Instance == null;
	}

	public override void Clear(){
		if(m_Instance){
			Object.Destroy(m_Instance);
			m_Instance = null;
		}
		m_Group = null;
	}
}

} // end namespace AnimLog.Action
