/*
 * Inspector command that pushes a WSklBk entry for the assigned viewer monster's character.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_WSKL_BKScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushWSklBk(this.m_Monster.Character());
    }
}
