using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event CONTINUE_FRIEND_RECV: A revival from a friend arrived.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_CONTINUE_FRIEND_RECV
{
}
