using UnityEngine;

/// <summary>
/// An enemy motion: its speed in percent for each enemy kind (ACT_EN_JOB), the attack it makes (an
/// ACT_ATTACK_EN, -1 none), its length in 60fps frames (0 loops) and the state after it.
/// </summary>
[System.Serializable]
public class ActMotionEnemyData
{
	public	float[]	mot_speed;
	public	int	hit_type;
	public	int	frame;
	public	ACT_MOTION_EN_STATE	next_state;
	public	int	result;
}
