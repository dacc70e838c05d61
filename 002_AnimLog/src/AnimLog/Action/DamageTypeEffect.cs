/*
 * Shows a damage-type effect on a monster group and plays the poison sound. Start attaches a
 * particle prefab to the group, Update destroys it once its particles stop playing, and Done waits
 * for that.
 */
using UnityEngine;

namespace AnimLog.Action
{
public class DamageTypeEffect : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public int m_Type;

	protected GameObject m_Instance;

	public DamageTypeEffect() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		// Only type 0 spawns an instance. With any other type m_Instance stays null, so Done is
		// true at the first check.
		switch(m_Type) {
			case 0:
					m_Instance = Object.Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropPoison) as GameObject;
					m_Instance.transform.parent = m_Group.gameObject.transform;
					m_Instance.transform.localPosition = m_Group.GetPoisonEffectPos();
					Util.ScaleParticles(m_Instance, 1.0f);
					Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
				break;
		}

		m_Components.m_Properties.Sounds.m_SE_Poison.Play();
	}

	public override void Update()
	{
		if(m_Instance != null && Utl.isPlayingParticle(m_Instance) == false) {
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
