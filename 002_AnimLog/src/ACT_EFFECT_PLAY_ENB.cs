/// <summary>
/// Effect play ids of the boss's motions (ActLoadData.GetActEffectPlay*Data).
/// </summary>
public enum ACT_EFFECT_PLAY_ENB
{
}
