using UnityEngine;

/// <summary>
/// A boss AI: the boss kind it drives and the attacks it makes in turn (its motion states).
/// </summary>
[System.Serializable]
public class ActAiEnbData
{
	public	ACT_ENB_JOB	job_id;
	public	ACT_MOTION_ENB_STATE[]	attack;
}
