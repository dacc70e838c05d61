using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event SKILL_CHANGE: A player switches skill set.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_SKILL_CHANGE
{
	public	ACT_SKILL_SET_TYPE	skill_set_type;
}
