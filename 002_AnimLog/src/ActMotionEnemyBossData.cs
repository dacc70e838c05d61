using UnityEngine;

/// <summary>
/// A boss motion: its speed in percent and its locks for each boss kind (ACT_ENB_JOB), the attack it
/// makes (an ACT_ATTACK_ENB, -1 none), its length in 60fps frames (0 loops), the state after it and
/// the flying attack it throws (-1 none; its attack is then the motion's, thrown, not struck).
/// </summary>
[System.Serializable]
public class ActMotionEnemyBossData
{
	public	float[]	mot_speed;
	public	int	hit_type;
	public	int	frame;
	public	ActMotionLockData[]	lock_data;
	public	ACT_MOTION_ENB_STATE	next_state;
	public	int	fly_id;
}
