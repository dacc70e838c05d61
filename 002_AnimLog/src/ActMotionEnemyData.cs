using UnityEngine;

/// <summary>
/// An enemy motion: speed, hit type and result.
/// </summary>
[System.Serializable]
public class ActMotionEnemyData
{
	public	float[]	mot_speed;
	public	int	hit_type;
	public	int	result;
}
