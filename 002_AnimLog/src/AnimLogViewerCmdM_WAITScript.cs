/*
 * Inspector command that pushes a wait action for the assigned viewer monster's character.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_WAITScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushMWait(this.m_Monster.Character());
    }
}
