/*
 * Inspector command that pushes a monster failure for the assigned viewer monster's character.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_FAILScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushMFail(this.m_Monster.Character());
    }
}
