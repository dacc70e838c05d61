using UnityEngine;

/// <summary>
/// An enemy kind: model, scale, hit radius and pushing; its
/// parameters, walking speed (per 60fps frame), the distance it attacks from and the seconds
/// between its attacks.
/// </summary>
[System.Serializable]
public class ActEnemyData
{
	public	ACT_MDL_ID	model_id;
	public	float	scale;
	public	float	eff_scale;
	public	float	eff_z;
	public	float	hit_r;
	public	float	numPushPL;
	public	float	numPushedPL;
	public	float	numPushedENB;
	public	ActParamData	param;
	public	float	speed;
	public	float	attack_range;
	public	float	attack_wait;
}
