/*
 * Overrides only Start: the effect goes under m_Group's object at its hit position, so it moves
 * with the group; AttackEffect's Update and Clear remove it.
 */
using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 単体の陣にかかる技エフェクト：陣の被弾位置に出して陣に追従させる。
/// </summary>
public class AttackEffectMns : AttackEffect
{
	public AnimLogGroupMonsterScript m_Group;

	public AttackEffectMns() {
	}

	public override void Start()
	{
		// With no group nothing is made, so m_Instance stays null and Done is true at once.
		if(m_Group == null) return;

		GameObject prefab = AnimLogPropertiesScript.Pick(m_Components.m_Properties.Effects.m_PrefabAttackEffects, m_EffectType);
		if(prefab == null) return;

		m_Instance = Object.Instantiate(prefab) as GameObject;
		m_Instance.transform.parent = m_Group.gameObject.transform;
		m_Instance.transform.localPosition = m_Group.GetHitEffectPos();
		m_Instance.transform.localScale = m_Scale;
		ApplayPlaybackRate(m_Instance);
	}
}

} // end namespace AnimLog.Action
