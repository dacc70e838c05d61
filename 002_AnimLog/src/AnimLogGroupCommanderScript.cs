/*
 * Places a commander group at a slot and spawns the commander actor from its prefab. It adds
 * awakening effects according to awake_exp and passes that level to the stigma icons. Init must
 * run before GetCutInInstance, which reads the spawned actor.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogGroupCommanderScript : MonoBehaviour {

	public GameObject					m_PrefabCommander;
	public GameObject					m_Shadow;

	public AnimLogStigmaIconsScript		m_Stigmas;

	protected GameObject m_AwakeningEffect;

	protected SIM_ReportBattleDetail.SIM_BattleCommander
										m_Data;

	protected AnimLogActorCommanderScript
										m_ScriptCommander;

	public void
	Clear()
	{
		// Destroys only the commander actor; any awakening effects stay under this object.
		if (m_ScriptCommander) {
			m_ScriptCommander.Clear();
			Destroy(m_ScriptCommander.gameObject);
			m_ScriptCommander = null;
		}
	}


	public void
	Init(SIM_ReportBattleDetail.SIM_BattleCommander cmd, GameObject Slot)
	{
		m_Data = cmd;
		transform.position = Slot.transform.position;
		transform.localScale = Slot.transform.localScale;

		InitCommander(cmd);
	}

	private void
	InitAwakingEffect(string prefabpath, Vector3 pos)
	{
		GameObject Original = ResourceManager.Load(prefabpath, typeof(GameObject)) as GameObject;
		m_AwakeningEffect = Instantiate(Original) as GameObject;
		m_AwakeningEffect.transform.parent = transform;
		m_AwakeningEffect.transform.localPosition = pos;
		m_AwakeningEffect.SetActive(true);
	}

	private void
	InitCommander(SIM_ReportBattleDetail.SIM_BattleCommander cmd)
	{
		GameObject NewBoss = Instantiate(m_PrefabCommander) as GameObject;
		m_ScriptCommander = NewBoss.GetComponent<AnimLogActorCommanderScript>();
		if (m_ScriptCommander) {
			m_ScriptCommander.Init(cmd);
			m_ScriptCommander.AttachToSlot(gameObject);

			int AwakeningType = 0;
			// A null commander counts as level 0, so no effect is spawned and the stigma icons get
			// 0.
			if (cmd != null) {
				AwakeningType = cmd.awake_exp;
			}

			// A level of 5 or more adds the awaken10 effect, and any level above 0 adds the stigma
			// effect, so level 6 gets both. Each spawn overwrites m_AwakeningEffect, leaving it
			// pointing at the last one.
			if (AwakeningType >= 5) {
				InitAwakingEffect("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_awaken10", new Vector3(0.0f, 0.0f, 0.0f));
			}

			if (AwakeningType > 0) {
				InitAwakingEffect("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_stigma", new Vector3(0.0f, 10.0f, 3.0f));
			}

			m_Stigmas.Init(AwakeningType);
		}
	}

	public GameObject
	GetCutInInstance()
	{
		return m_ScriptCommander.GetCutInInstance();
	}

    public void ApplyPlaybackRate(float rate)
    {
        AnimLog.Util.ApplayPlaybackRate(this.gameObject, rate);
    }
}
