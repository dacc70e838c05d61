using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 戦闘結果のキャプション：勝ち・負け・引き分けのキャプションを出す。
/// </summary>
public class ShowCaption_Result : ShowCaption_Base
{
	public Report.BTL_END_RESULT m_Ret;

	public ShowCaption_Result() {
	}

	public override void Start()
	{
		GameObject prefab = null;
		switch(m_Ret) {
			case Report.BTL_END_RESULT.WIN:		prefab = m_Components.m_Properties.Captions.m_PrefabWin; break;
			case Report.BTL_END_RESULT.LOSE:	prefab = m_Components.m_Properties.Captions.m_PrefabLose; break;
			case Report.BTL_END_RESULT.DRAW:	prefab = m_Components.m_Properties.Captions.m_PrefabDraw; break;
		}
		// A result with no caption shows nothing and ends at once.
		if(prefab == null) return;

		m_Instance = Object.Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(m_Instance);

		base.Start();
	}
}

} // end namespace AnimLog.Action
