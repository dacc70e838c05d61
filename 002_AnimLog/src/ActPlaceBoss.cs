using UnityEngine;

/// <summary>
/// A boss placed on a floor: its AI and start position.
/// </summary>
[System.Serializable]
public class ActPlaceBoss
{
	public	ACT_ENB_AI	ai_id;
	public	float	x;
	public	float	y;
	public	float	z;
	public	float	ang;
}
