using UnityEngine;

/// <summary>
/// An enemy placed in a part of a floor: its AI and start position.
/// </summary>
[System.Serializable]
public class ActPlaceEnemy
{
	public	ACT_EN_AI	ai_id;
	public	float	x;
	public	float	y;
	public	float	z;
	public	float	ang;
}
