using UnityEngine;

/// <summary>
/// Applies a hit to a character: looks up the attack and its hit, fills the attacker's and the
/// defender's sides of the damage calculation from the two characters, lets the defender compute the
/// damage (CalcDamagePoint), takes it from its hit points (a negative damage heals, up to its
/// maximum) and records the hit for the multi-hit checks.
/// </summary>
public class ActDamageApply
{
	//--------------------------------------------------
	public static CActCharaBase GetChara(ACT_CHARA_TYPE type, int idx)
	{
		switch (type) {
		case ACT_CHARA_TYPE.PLAYER:
		case ACT_CHARA_TYPE.MY_PLAYER:
			return (ActMain.m_player != null && idx >= 0 && idx < ActMain.m_player.Length ? ActMain.m_player[idx] : null);
		case ACT_CHARA_TYPE.ENEMY:
		case ACT_CHARA_TYPE.MY_ENEMY:
			return (ActMain.m_enemy != null && idx >= 0 && idx < ActMain.m_enemy.Length ? ActMain.m_enemy[idx] : null);
		case ACT_CHARA_TYPE.ENEMY_BOSS:
		case ACT_CHARA_TYPE.MY_ENEMY_BOSS:
			return (ActMain.m_boss != null && idx >= 0 && idx < ActMain.m_boss.Length ? ActMain.m_boss[idx] : null);
		}
		return null;
	}

	//--------------------------------------------------
	//	ダメージを与えて、与えた値を返す
	public static int Apply(CActCharaBase target, ref ACT_DAMAGE_TYPE damage_type,
							ACT_CHARA_TYPE attacker_type, int attacker_idx, int at_id, int hit_id,
							int attack_uniq, float rot_y, bool force_zero,
							ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id)
	{
		ActAttackData at_data = CActCharaBase.GetActAttackData(attacker_type, at_id);
		ActAttackHitData hit_data = CActCharaBase.GetActAttackHitData(attacker_type, hit_id);
		if (at_data == null || hit_data == null) {
			damage_type = ACT_DAMAGE_TYPE.MISS;
			return 0;
		}
		CActCharaBase attacker = GetChara(attacker_type, attacker_idx);

		ActDamageCalcAtData at = new ActDamageCalcAtData();
		at.hit_data = hit_data;
		at.hit_id = hit_id;
		at.hit_chara_type = attacker_type;
		at.param = (attacker != null ? attacker.m_param : new ActParamData());
		at.buff_data = (attacker != null ? attacker.m_buff : new ActParamBuffData());
		at.slot_data = (attacker != null ? attacker.m_slot_data : target.m_slot_data);
		at.bust_rate = 1.0f;
		at.family = ACT_FAMILY.NONE;
		at.fb_type = target.GetFrontBackType(target.m_rot_y, rot_y);
		// スキルなしは補正なし（整数指定で効果0）、スキルありはその対象を等倍から
		at.skill_change_tgt = ACT_SKILL_CHANGE_TGT.DMG;
		at.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
		at.skill_effect = 0.0f;
		if (skill_id != ACT_PL_SKILL.NONE) {
			ActPlayerSkillData skill = ActLoadData.GetActPlayerSkillData(skill_id);
			if (skill != null) {
				at.skill_change_tgt = skill.skill_change_tgt;
				at.skill_num_type = ACT_SKILL_NUM_TYPE.PARAM;
				at.skill_effect = 100.0f;
			}
		}

		ActDamageCalcDfData df = new ActDamageCalcDfData();
		df.param = target.m_param;
		df.buff_data = target.m_buff;
		df.slot_data = target.m_slot_data;

		int damage = 0;
		int damage_rand = 0;
		target.CalcDamagePoint(ref damage_type, ref damage, ref damage_rand, at, df);
		if (force_zero) {
			damage = 0;
		}
		target.m_hp -= damage;
		if (target.m_hp < 0) {
			target.m_hp = 0;
		}
		if (target.m_param != null && target.m_param.hp > 0 && target.m_hp > target.m_param.hp) {
			target.m_hp = target.m_param.hp;
		}
		target.SetDamageUniq(at_data, hit_data, attacker_type, attacker_idx, attack_uniq);
		return damage;
	}

}
