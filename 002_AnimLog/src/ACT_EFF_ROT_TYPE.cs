/// <summary>
/// How an effect is turned (ActEffectPlayData.rot_type).
/// </summary>
public enum ACT_EFF_ROT_TYPE
{
	DIR,	//	キャラの向き
}
