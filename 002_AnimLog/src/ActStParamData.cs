using UnityEngine;

/// <summary>
/// Status values: the durability against each and how fast each recovers.
/// </summary>
[System.Serializable]
public class ActStParamData
{
	public	int[]	attack;
	public	float[]	durability;
	public	float[]	recover;
}
