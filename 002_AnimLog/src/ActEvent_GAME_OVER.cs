using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event GAME_OVER: A player is out of the game.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_GAME_OVER
{
	public	int	player_idx;
}
