/// <summary>
/// Stage ids of the towers (ActStageSet parses its tower string by these names).
/// </summary>
public enum ACT_TOWER
{
	NONE = -1,
	TOWER_0_LV1,		//	ステージ0のレベル１
	TOWER_0_LV2,		//	ステージ0のレベル２
}
