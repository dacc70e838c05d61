/*
 * Top screen for another alliance. It adds that alliance's comment, two relation icons driven by
 * relation_type and master_relation_type, a request button, and a return to the scene recorded in
 * AllianceContextScript.s_SceneFrom.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceTopOthersAppScript : AllianceTopAppBaseScript
{
	[SerializeField]		protected	SystemText_ActiveScript	m_TextComment;
	[SerializeField]		protected	PackedSprite			m_RelationIcon;
	[SerializeField]		protected	PackedSprite			m_RelationIconM;

	public UIButton m_BtnRequest;

	void	TapRequest()
	{
		StartCoroutine(WaitFadeOut("AllianceRequest"));
	}
	
	//他人
	void	TapReturn()
	{
		// An empty s_SceneFrom leaves the return button without effect.
		if (AllianceContextScript.s_SceneFrom.Length <= 0)	return;
		StartCoroutine(WaitFadeOut(AllianceContextScript.s_SceneFrom));
	}
	
	protected override IEnumerator InitItems()
	{
		yield return StartCoroutine(base.InitItems());
		
		if (AppGlobal.m_preparation_mode != 0)			// 参加連合解散準備中
		{
			m_BtnRequest.controlIsEnabled = false;
		}

		var sim = AllianceContextScript.s_SIMAlliance;
		if (sim != null) {
			m_TextComment.Text = sim.comment;

			m_RelationIcon.gameObject.SetActive((sim.relation_type!=((int)AllianceContextScript.RelationType.NONE)));
			m_RelationIconM.gameObject.SetActive((sim.master_relation_type!=((int)AllianceContextScript.RelationType.NONE)));


			// A shown icon displays frame relation type minus one of animation 0 and is paused
			// there, so it works as a still picture of the relation.
			if (m_RelationIcon.gameObject.activeInHierarchy == true) {
				m_RelationIcon.PlayAnim(0, sim.relation_type-1);
				m_RelationIcon.PauseAnim();
			}
			if (m_RelationIconM.gameObject.activeInHierarchy == true) {
				m_RelationIconM.PlayAnim(0, sim.master_relation_type-1);
				m_RelationIconM.PauseAnim();
			}
		}
		yield return null;
	}
}
