using UnityEngine;

/// <summary>
/// A player motion: collision and hit types and the time without armor.
/// </summary>
[System.Serializable]
public class ActMotionPlayerData
{
	public	int	coliType;
	public	int	hitType;
	public	int	hit_type;
	public	float	none_armor_timeykm;
}
