using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event DOOR_IN_OPEN: The door to the given floor opens.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_DOOR_IN_OPEN
{
	public	int	kaisou;
}
