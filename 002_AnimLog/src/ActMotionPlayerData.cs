using UnityEngine;

/// <summary>
/// A player motion of one job: collision and hit types, the attack it makes (hit_type, an
/// ACT_ATTACK_PL) and the effect it plays, its length in 60fps frames (0 loops) and the state after
/// it, and the time without armor.
/// </summary>
[System.Serializable]
public class ActMotionPlayerData
{
	public	int	coliType;
	public	int	hitType;
	public	int	hit_type;
	public	float	none_armor_timeykm;
	public	int	frame;
	public	ACT_MOTION_PL_STATE	next_state;
	public	int	eff_play;
}
