using UnityEngine;

/// <summary>
/// A boss AI: the boss kind it drives.
/// </summary>
[System.Serializable]
public class ActAiEnbData
{
	public	ACT_ENB_JOB	job_id;
}
