/*
 * Inspector command that pushes one buff entry for the assigned viewer monster's character, with
 * its buff type, action kind and a scaled integer value.
 */
using static Report;
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_BUFFScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;
    public BTL_BUF_TYPE m_Type = BTL_BUF_TYPE.ATTACK;
    public BTL_BUF_ACT_KIND m_Kind = BTL_BUF_ACT_KIND.ADD;
    public float m_Value = 0.1f;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        AnimLog.BufferData item = new AnimLog.BufferData {
            m_Type = this.m_Type,
            m_Kind = this.m_Kind,
            m_Val = (int) (this.m_Value * 1000f)
        };
        context.PushBuff(this.m_Monster.Character(), item);
    }
}
