/*
 * Inspector command that pushes a damage event for the assigned viewer monster, with the damage
 * amount and the HP left after the hit.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_RDMGScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;
    public int m_Damage = 10;
    public int m_NextHP = 100;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushRDamage(this.m_Monster.Character(), this.m_Damage, this.m_NextHP);
    }
}
