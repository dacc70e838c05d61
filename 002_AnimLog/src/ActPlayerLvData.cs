using UnityEngine;

/// <summary>
/// A test player level: the job, equipment levels and parameters it gives.
/// </summary>
[System.Serializable]
public class ActPlayerLvData
{
	public	int	actplay_job_id;
	public	int	buki_l_lv;
	public	int	buki_r_lv;
	public	int	model_lv;
	public	ActParamData	param;
}
