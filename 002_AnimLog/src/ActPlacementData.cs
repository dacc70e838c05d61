using UnityEngine;

/// <summary>
/// Where the players and bosses of a floor stand, and the enemy placements of its parts.
/// </summary>
[System.Serializable]
public class ActPlacementData
{
	public	ActPlacePlayer[]	player;
	public	ActPlaceBoss[]	boss;
	public	ActPlaceStageData[]	place_stage;
}
