/*
 * Inspector command that pushes a monster miss for the assigned viewer monster's character. It
 * pushes nothing when no monster is assigned.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_MISSScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        if (this.m_Monster == null)
        {
            return;
        }
        context.PushMMiss(this.m_Monster.Character());
    }
}
