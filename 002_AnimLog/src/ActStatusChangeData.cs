using UnityEngine;

/// <summary>
/// A status change: its kind, value, time, effect and caption.
/// </summary>
[System.Serializable]
public class ActStatusChangeData
{
	public	ACT_ST_SPECIAL	special;
	public	ACT_ST_ICON_TYPE	type;
	public	float	val;
	public	float	time;
	public	float	wait_time;
	public	int	eff;
	public	ACT_STATUS_CHANGE_MOJI	moji;
}
