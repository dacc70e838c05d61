/*
 * Inspector command that pushes one damage event for the assigned viewer monster. It passes the
 * damage amount, the HP left after the hit and a damage rate. It also turns the chosen DamageType
 * into the integer motion code that the sentence context takes.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdM_DMGScript : AnimLogViewerCmdBaseScript
{
    public AnimLogViewerMonsterScript m_Monster;
    public DamageType m_DamageType;
    public int m_Damage = 10;
    public int m_NextHP = 100;
    public float m_DamageRate = 1f;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        int damageMotion = 0;
        // The switch maps each member by name, and each declared member's code equals its ordinal.
        // For example, PIERCE gives 2 and BOMB_CROSS gives 5.
        switch (this.m_DamageType)
        {
            case DamageType.NONE:
                damageMotion = 0;
                break;

            case DamageType.NORMAL:
            // NORMAL shares its branch with default, so an int cast outside the declared members,
            // such as 9, also gives motion 1.
            default:
                damageMotion = 1;
                break;

            case DamageType.PIERCE:
                damageMotion = 2;
                break;

            case DamageType.CLEAVE:
                damageMotion = 3;
                break;

            case DamageType.BOMB_ALL:
                damageMotion = 4;
                break;

            case DamageType.BOMB_CROSS:
                damageMotion = 5;
                break;
        }
        context.PushDamage(this.m_Monster.Character(), this.m_Damage, this.m_NextHP, this.m_DamageRate, damageMotion);
    }

    public enum DamageType
    {
        NONE,
        NORMAL,
        PIERCE,
        CLEAVE,
        BOMB_ALL,
        BOMB_CROSS
    }
}
