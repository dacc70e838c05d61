using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event DEBUG_SKILL_CHANGE: Debug: set the stocked skills of a player.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_DEBUG_SKILL_CHANGE
{
	public	int	player_idx;
	public	ACT_PL_SKILL	skill_stock_0;
	public	ACT_PL_SKILL	skill_stock_1;
	public	ACT_PL_SKILL	skill_stock_2;
	public	ACT_PL_SKILL	skill_stock_3;
	public	ACT_PL_SKILL	skill_stock_4;
	public	ACT_PL_SKILL	skill_stock_5;
	public	ACT_PL_SKILL	skill_stock_6;
}
