/*
 * Pushes its monster's Character through PushDecoyDel as one step of the viewer's command list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdDECOY_DELScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript m_Monster;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.PushDecoyDel(this.m_Monster.Character());
	}
}
