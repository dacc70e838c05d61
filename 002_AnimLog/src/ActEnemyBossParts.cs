using UnityEngine;

/// <summary>
/// A sphere on a boss node (hit or push-out).
/// </summary>
[System.Serializable]
public class ActEnemyBossParts
{
	public	ACT_NODE	node;
	public	float	radius;
}
