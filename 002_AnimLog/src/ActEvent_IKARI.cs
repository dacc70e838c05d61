using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event IKARI: An enemy or boss rages, at a player or at all.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_IKARI
{
	public	ACT_CHARA_TYPE	chara_type;
	public	int	chara_idx;
	public	int	player_idx;
	public	int	ikari;
	public	ACT_IKARI_TGT	ikari_tgt;
}
