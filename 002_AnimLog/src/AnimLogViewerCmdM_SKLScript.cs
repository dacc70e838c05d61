/*
 * Inspector command that pushes a skill use for the assigned monster, with the skill ID and the
 * monster's card attack type.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_SKLScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;
    public int m_SkillID;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushMSkl(this.m_Monster.Character(), this.m_SkillID, this.m_Monster.CardAttackType);
    }
}
