using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event ALIVE: A character comes back to life, through a revival of the given player.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_ALIVE
{
	public	ACT_CHARA_TYPE	chara_type;
	public	int	chara_idx;
	public	int	resurrect_use_idx;
}
