using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event HEAL_STONE_GET: A player took a heal stone.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_HEAL_STONE_GET
{
	public	byte	idx;
	public	byte	heal_stone_idx;
}
