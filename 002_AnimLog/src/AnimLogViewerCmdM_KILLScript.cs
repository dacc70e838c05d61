/*
 * Inspector command that pushes a death for the assigned viewer monster's character.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_KILLScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushDie(this.m_Monster.Character());
    }
}
