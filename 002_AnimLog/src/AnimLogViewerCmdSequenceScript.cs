/*
 * Composite command that runs its child commands in array order against the same context.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdSequenceScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerCmdBaseScript[] m_Commands;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        for (int i = 0; i < this.m_Commands.Length; i++)
        {
            // Empty array slots are skipped, so a gap in the inspector list does not stop the
            // commands after it.
            if (this.m_Commands[i] != null)
            {
                this.m_Commands[i].PushScript(context);
            }
        }
    }
}
