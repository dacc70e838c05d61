/*
 * Inspector command that pushes the execution of the trap with the given ID.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdTRAP_EXECScript : AnimLogViewerCmdBaseScript
{
    public int m_Id;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushTrapExec(this.m_Id);
    }
}
