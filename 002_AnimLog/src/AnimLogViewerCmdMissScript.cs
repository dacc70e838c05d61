/*
 * Inspector command that pushes a miss for the assigned viewer monster's character. It has no null
 * check on the monster.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdMissScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushMiss(this.m_Monster.Character());
    }
}
