using UnityEngine;

/// <summary>
/// Locks of a motion for one character kind.
/// </summary>
[System.Serializable]
public class ActMotionLockData
{
	public	int	oidasi_lock;
}
