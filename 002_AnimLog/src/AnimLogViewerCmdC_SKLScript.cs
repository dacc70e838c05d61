/*
 * Pushes its commander's Character with m_CommandID through PushCSkl as one step of the viewer's
 * command list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdC_SKLScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerCommanderScript m_Commander;

	public int m_CommandID;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.PushCSkl(this.m_Commander.Character(), this.m_CommandID);
	}
}
