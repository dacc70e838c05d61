using UnityEngine;

/// <summary>
/// One status change a character carries: which one, the time left, its wait and gap counters,
/// the effect stock it plays on (-1 for none) and the rate its values are multiplied by.
/// </summary>
public class ActStatusPlayData
{
	public	ACT_STATUS_CHANGE	id = ACT_STATUS_CHANGE.NONE;
	public	float				time;				//	残り時間
	public	float				wait_time;			//	待ち時間
	public	float				gap_count;			//	間隔のカウント
	public	int					eff_play_idx = -1;	//	エフェクトストックの番号（-1はなし）
	public	float				bust_rate;			//	効果の倍率
}
