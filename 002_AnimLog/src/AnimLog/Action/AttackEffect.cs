using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 複数の陣にかかる技エフェクトを位置 m_Position に出す。m_Scale.x が -1 なら左右反転。
/// </summary>
public class AttackEffect : BaseAction
{
	public Vector3 m_Position;
	public Vector3 m_Scale = Vector3.one;
	public int m_EffectType;

	protected GameObject m_Instance;

	public AttackEffect() {
	}

	public override void Start()
	{
		GameObject prefab = AnimLogPropertiesScript.Pick(m_Components.m_Properties.Effects.m_PrefabAttackEffects, m_EffectType);
		if(prefab == null) return;

		m_Instance = Object.Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(m_Instance);
		m_Instance.transform.position = m_Position;
		m_Instance.transform.localScale = m_Scale;
		ApplayPlaybackRate(m_Instance);
	}

	public override void Update()
	{
		// The effect is removed when both its animation and its particles have stopped.
		if(m_Instance != null && Utl.isPlaying(m_Instance) == false && Utl.isPlayingParticle(m_Instance) == false) {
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
