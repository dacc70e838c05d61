using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event EXIT: A player leaves.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_EXIT
{
	public	int	player_idx;
}
