using UnityEngine;

/// <summary>
/// A boss motion: speed, hit type and per-boss locks.
/// </summary>
[System.Serializable]
public class ActMotionEnemyBossData
{
	public	float[]	mot_speed;
	public	int	hit_type;
	public	ActMotionLockData[]	lock_data;
}
