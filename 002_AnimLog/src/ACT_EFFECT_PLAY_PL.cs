/// <summary>
/// Effect play ids of the player's motions (ActLoadData.GetActEffectPlay*Data).
/// </summary>
public enum ACT_EFFECT_PLAY_PL
{
	WARRI_01_ATTACK01,
}
