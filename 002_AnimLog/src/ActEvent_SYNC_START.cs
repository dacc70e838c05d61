using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event SYNC_START: A player is ready to start.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_SYNC_START
{
	public	int	player_idx;
}
