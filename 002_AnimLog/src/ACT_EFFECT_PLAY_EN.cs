/// <summary>
/// Effect play ids of the enemy's motions (ActLoadData.GetActEffectPlay*Data).
/// </summary>
public enum ACT_EFFECT_PLAY_EN
{
}
