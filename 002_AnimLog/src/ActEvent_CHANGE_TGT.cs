using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event CHANGE_TGT: A player changes target.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_CHANGE_TGT
{
	public	int	player_idx;
	public	ACT_CHARA_TYPE	chara_type;
	public	int	chara_idx;
}
