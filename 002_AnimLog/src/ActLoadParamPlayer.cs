using UnityEngine;

/// <summary>
/// A player of the run as the host gives it: job, levels, name and ids.
/// </summary>
[System.Serializable]
public class ActLoadParamPlayer
{
	public	int	actplay_job_id;
	public	ACT_PLAYER_LEVEL	test_level;
	public	int	buki_l_lv;
	public	int	buki_r_lv;
	public	int	model_lv;
	public	bool	ghost;
	public	int	shutugeki;
	public	string	user_name;
	public	int	user_id;
	public	int	world_id;
	public	int	revival;
	public	int[]	skill_item_count = new int[ActDef.SKILL_ITEM_MAX];
	public	ActParamData	param = new ActParamData();		//	体力、攻撃と防御
}
