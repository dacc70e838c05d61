using UnityEngine;

/// <summary>
/// The state each job goes to after a player motion.
/// </summary>
[System.Serializable]
public class ActMotionPlayerState
{
	public	ACT_MOTION_PL_STATE[]	next_state;
}
