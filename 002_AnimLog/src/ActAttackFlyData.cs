using UnityEngine;

/// <summary>
/// A flying shot of an attack: whether it collides with other shots.
/// </summary>
[System.Serializable]
public class ActAttackFlyData
{
	public	int	coli;
}
