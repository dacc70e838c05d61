/*
 * Ends the battle script: it starts a new cut, pushes the result caption and then a wait.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdBTL_ENDScript : AnimLogViewerCmdBaseScript
{
	public Report.BTL_END_RESULT m_Result;

	public override void PushScript(AnimLog.SentenceContext context)
	{
		context.IncrementCut();
		context.PushCaptionResult(this.m_Result);
		context.PushWait();
	}
}
