using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event SYNC_INIT: A player is set up and tells its job.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_SYNC_INIT
{
	public	int	player_idx;
	public	int	act_job_id;
}
