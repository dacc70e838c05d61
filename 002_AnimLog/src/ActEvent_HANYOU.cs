using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event HANYOU: A general-purpose event; type tells what.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_HANYOU
{
	public	int	type;
}
