using UnityEngine;

/// <summary>
/// One hit of an attack: frames, shape, node and offset, target and the damage and status it deals.
/// </summary>
[System.Serializable]
public class ActAttackHitData
{
	public	int	start_f;
	public	int	end_f;
	public	ACT_KATATI	katati;
	public	ACT_NODE	node;
	public	float	off_x;
	public	float	off_y;
	public	float	off_z;
	public	float	radius;
	public	float	width;
	public	float	height;
	public	float	y_min;
	public	float	y_max;
	public	ACT_EFF_ROT_TYPE	huki_rot_type;
	public	int	hit_target;
	public	ACT_AT_DAMAGE_TYPE	at_damage_type;
	public	ACT_DAMAGE	damage_hit;
	public	ACT_ST_PARAM	status1;
	public	ACT_ST_PARAM	status2;
	public	int	status_val1;
	public	int	status_val2;
	public	int	front_damage;
	public	int	back_damage;
	public	ACT_ATTRIBUTE	attri;
	public	int	attri_val;
	public	int	no_kawarimi;
}
