/*
 * Shows a miss. The group plays its miss motion while a miss prefab appears above it. Done waits
 * for both the motion and a one-second effect timer, and both are scaled by the playback rate.
 */
using UnityEngine;

namespace AnimLog.Action
{
public class Miss : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;

	protected GameObject m_Instance;
	protected float m_Elapsed;
	protected float m_EndTime;

	public Miss() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Group.Act_Miss();

		m_Instance = Object.Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropMiss) as GameObject;
		SceneManager.AppendSceneRoot(m_Instance);
		// Adds to the prefab's own spawn offset, placing it 100 units above the group.
		m_Instance.transform.position += m_Group.transform.position + new Vector3(0.0f, 100.0f, 0.0f);
		m_Elapsed = 0.0f;
		m_EndTime = 1.0f;

		ApplayPlaybackRate(m_Group);
		ApplayPlaybackRate(m_Instance);
		m_Components.m_Properties.Sounds.m_SE_Miss.Play();
	}
	public override void Update()
	{
		if(m_Group != null && m_Group.isActing == false) {
			m_Group.Act_Idle();
			m_Group = null;
		}
		if(m_Instance != null) {
			// The timer runs in scaled time, so at rate 2 the effect is removed after 0.5 s of
			// real time.
			m_Elapsed += Time.deltaTime * m_PlaybackRate;
			if(m_Elapsed >= m_EndTime) {
				Object.Destroy(m_Instance);
				m_Instance = null;
			}
		}
	}
	public override bool Done()
	{
		return m_Group == null && m_Instance == null;
	}
	public override void Clear(){
		if(m_Instance){//エフェクトのキャッシュを破棄（プレハブのゲームオブジェクトを破棄しないよう注意する※参照なので）
			Object.Destroy(m_Instance);
			m_Instance = null;
		}
	}
}

} // end namespace AnimLog.Action
