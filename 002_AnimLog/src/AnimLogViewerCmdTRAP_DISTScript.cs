/*
 * Inspector command that pushes the deletion of the trap with the given ID.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdTRAP_DISTScript : AnimLogViewerCmdBaseScript
{
    public int m_Id;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushTrapDelete(this.m_Id);
    }
}
