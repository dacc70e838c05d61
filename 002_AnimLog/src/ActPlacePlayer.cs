using UnityEngine;

/// <summary>
/// Start position and facing of a player on a floor.
/// </summary>
[System.Serializable]
public class ActPlacePlayer
{
	public	float	x;
	public	float	y;
	public	float	z;
	public	float	ang;
}
