/*
 * Pushes its monster's Character through PushAlterSrc as one step of the viewer's command list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdALTERScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript m_Monster;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.PushAlterSrc(this.m_Monster.Character());
	}
}
