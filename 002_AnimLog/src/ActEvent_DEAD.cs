using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event DEAD: A character dies.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_DEAD
{
	public	ACT_CHARA_TYPE	chara_type;
	public	int	chara_idx;
}
