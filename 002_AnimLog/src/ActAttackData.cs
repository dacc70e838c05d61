using UnityEngine;

/// <summary>
/// An attack: its hits, the gap between hits and the rage it causes.
/// </summary>
[System.Serializable]
public class ActAttackData
{
	public	int[]	hit;
	public	int	hit_count;
	public	int	hit_gap;
	public	int	ikari;
	public	ACT_IKARI_TGT	ikari_tgt;
}
