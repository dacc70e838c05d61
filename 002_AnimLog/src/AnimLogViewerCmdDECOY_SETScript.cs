/*
 * Pushes its monster's Character together with m_Num through PushDecoySet as one step of the
 * viewer's command list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdDECOY_SETScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript m_Monster;

	public int m_Num;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.PushDecoySet(this.m_Monster.Character(), this.m_Num);
	}
}
