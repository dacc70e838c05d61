using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event SET_POS: A character is put at a position and facing.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_SET_POS
{
	public	ACT_CHARA_TYPE	chara_type;
	public	int	chara_idx;
	public	Vector3	pos;
	public	float	rot_y;
}
