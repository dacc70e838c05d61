using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event FLY_HIT_COUNT: A flying shot hit something.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_FLY_HIT_COUNT
{
	public	int	fly_idx;
}
