using UnityEngine;

/// <summary>
/// The enemies of one enemy placement.
/// </summary>
[System.Serializable]
public class ActPlacementEnData
{
	public	ActPlaceEnemy[]	enemy;
}
