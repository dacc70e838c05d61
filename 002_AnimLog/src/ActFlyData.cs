using UnityEngine;

/// <summary>
/// A flying shot in the air: its owner, attack, position and time.
/// </summary>
[System.Serializable]
public class ActFlyData
{
	public	ACT_FLY_FLAG	flag;
	public	int	fly_id;
	public	ACT_CHARA_TYPE	owner_type;
	public	int	owner_idx;
	public	int	attack_id;
	public	int	attack_uniq;
	public	ACT_PL_SKILL	skill_id;
	public	Vector3	pos;
	public	float	rot_y;
	public	float	frame;
	public	float	wait_time;
	public	GameObject[]	m_debug_sphere;
}
