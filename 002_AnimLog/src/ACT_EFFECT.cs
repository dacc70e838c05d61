/// <summary>
/// Effect ids played through CEffectManager.
/// </summary>
public enum ACT_EFFECT
{
	EF_TREASURE_OPEN,	//	宝箱オープン
	EF_SLASH,			//	a sword's slash
}
