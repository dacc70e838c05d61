using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event DAMAGE: A character is hit: who hit whom, with which attack, the damage and the status values dealt.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_DAMAGE
{
	public	ACT_CHARA_TYPE	chara_type;
	public	int	chara_idx;
	public	ACT_CHARA_TYPE	damage_chara_type;
	public	int	damage_chara_idx;
	public	int	attack_uniq;
	public	int	attack_char_id;
	public	int	attack_hit_id;
	public	int	damage;
	public	int	damage_rand;
	public	ACT_DAMAGE_TYPE	damage_type;
	public	float	hukitobi_rot_y;
	public	bool	force_zero;
	public	bool	s_armor;
	public	byte	st_param_poison;
	public	byte	st_param_burn;
	public	byte	st_param_freeze;
	public	byte	st_param_paralysis;
	public	byte	st_param_sleep;
	public	byte	st_param_stun;
	public	byte	st_param_curse;
	public	byte	st_param_stagger;
	public	byte	st_param_flinch;
	public	byte	st_param_kb;
}
