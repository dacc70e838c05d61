/*
 * Pushes its monster's Character through PushAlterSet as one step of the viewer's command list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdALTER_SETScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript m_Monster;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.PushAlterSet(this.m_Monster.Character());
	}
}
