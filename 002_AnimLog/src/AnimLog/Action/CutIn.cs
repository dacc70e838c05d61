using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// カットインの基底：カットインのプレハブに画像と名前を渡し、アニメが終わるまで出しておく。
/// </summary>
public class CutIn : BaseAction
{
	protected GameObject m_Instance;

	public CutIn() {
	}

	/** image は null でもよい（名前だけ出す） */
	protected void Show(GameObject image, string name, Report.BTL_SIDE_KIND side)
	{
		GameObject prefab = m_Components.m_Properties.Effects.m_PrefabCutIn;
		if(prefab == null) return;

		m_Instance = Object.Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(m_Instance);

		// The caster image is a copy, so the cut-in may destroy it with itself.
		GameObject imageCopy = null;
		if(image != null) {
			imageCopy = Object.Instantiate(image) as GameObject;
		}
		AnimLogEffectCutinScript cutin = m_Instance.GetComponent<AnimLogEffectCutinScript>();
		if(cutin != null) {
			cutin.Init(imageCopy, name, side);
		}
		ApplayPlaybackRate(m_Instance);
	}

	public override void Update()
	{
		if(m_Instance != null && Utl.isPlaying(m_Instance) == false) {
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
