using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event TAKARA_GET: A player opened a treasure box.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_TAKARA_GET
{
	public	byte	idx;
	public	byte	takara_idx;
}
