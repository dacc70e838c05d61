/*
 * Carries the attacker's inputs to CalcDamagePoint. ActDamageApply.Apply builds one for each hit
 * and uses new empty parameter and buff objects when the attacker index finds no character.
 */
using UnityEngine;

/// <summary>
/// The attacker's side of a damage calculation.
/// </summary>
[System.Serializable]
public class ActDamageCalcAtData
{
	public	ActAttackHitData	hit_data;
	public	int	hit_id;
	public	ACT_CHARA_TYPE	hit_chara_type;
	public	ActParamData	param;
	public	ActParamBuffData	buff_data;
	public	ActParamSlotData	slot_data;
	public	float	bust_rate;
	public	ACT_FAMILY	family;
	public	ACT_FB_TYPE	fb_type;
	public	ACT_SKILL_CHANGE_TGT	skill_change_tgt;
	public	ACT_SKILL_NUM_TYPE	skill_num_type;
	public	float	skill_effect;
	/// <summary>
	/// Apply never sets these two, so they stay 0 for every hit it applies.
	/// </summary>
	public	int	hp_auto;
	public	int	hp_rcv;
}
