using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event CONTINUE_FRIEND_SEND: A player revives a friend with one of its revivals.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_CONTINUE_FRIEND_SEND
{
	public	int	player_idx;
	public	int	resurrect_use_idx;
}
