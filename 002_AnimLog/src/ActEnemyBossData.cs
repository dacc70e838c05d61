using UnityEngine;

/// <summary>
/// A boss kind: model, scale, hit spheres, the nodes a camera aims at and pushing; its
/// parameters, walking speed (per 60fps frame), the distance it attacks from and the seconds
/// between its attacks.
/// </summary>
[System.Serializable]
public class ActEnemyBossData
{
	public	ACT_MDL_ID	model_id;
	public	float	scale;
	public	float	eff_scale;
	public	float	eff_z;
	public	ActEnemyBossParts[]	hit;
	public	ACT_NODE[]	target_node;
	public	ActEnemyBossParts[]	oidasi;
	public	float	numPushPL;
	public	float	numPushedPL;
	public	int	raid_boss;
	public	ActParamData	param;
	public	float	speed;
	public	float	attack_range;
	public	float	attack_wait;
}
