/*
 * Pushes its monster's Character through PushAlterDel as one step of the viewer's command list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdALTER_DELScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript m_Monster;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.PushAlterDel(this.m_Monster.Character());
	}
}
