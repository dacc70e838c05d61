using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event NEXT_IN: A player reached the next floor.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_NEXT_IN
{
	public	int	chara_idx;
}
