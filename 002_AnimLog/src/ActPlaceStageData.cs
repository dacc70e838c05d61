using UnityEngine;

/// <summary>
/// A part of a floor and the enemy placement it uses.
/// </summary>
[System.Serializable]
public class ActPlaceStageData
{
	public	ACT_PLACEMENT_EN	place_en;
}
