/*
 * Pushes its monster's Character through PushDecoySrc as one step of the viewer's command list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdDECOYScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript m_Monster;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.PushDecoySrc(this.m_Monster.Character());
	}
}
