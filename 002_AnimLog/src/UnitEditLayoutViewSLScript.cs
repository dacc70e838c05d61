using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skill learn layout: as the skill up layout, with one material (SkillLearnList.do for the
/// base), whose skill the base learns once confirmed (SkillLearnExec.do), through its effect.
/// </summary>
public class UnitEditLayoutViewSLScript : UnitEditLayoutViewSUScript
{
	protected override UnitEditCommonDefine.NetworkType Kind
	{
		get { return UnitEditCommonDefine.NetworkType.SkillLearn; }
	}

	/// <summary>
	/// Asks whether the base is to learn the material's skill for the price.
	/// </summary>
	protected override void confirm(bool isCp, SIM_Monster baseMonster, SIM_Monster[] materials)
	{
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(baseMonster);
		wildcard.monsterName2 = AppGlobal.GetMonsterAwakeName(materials[0]);
		wildcard.skillName1 = AppGlobal.GetMonsterSkill(materials[0].skills[0].id).name;
		wildcard.value1 = price(isCp).ToString("N0");
		UnitEditApplicationScript.OpenOkCancelWindow(isCp ? UnitEditCommonDefine.MessageType.SkillLearnCP : UnitEditCommonDefine.MessageType.SkillLearnDP,
			_userData => new UnitEditUpdater.SkillLearnExec(unlock, _dict => skillLearn(_dict, baseMonster, materials, wildcard), _dict => m_Lock = false,
				baseMonster.uniqData.u_id, materials[0].uniqData.u_id, isCp),
			_userData => m_Lock = false, null, wildcard);
	}

	// The skill is learnt or not: the effect, then the result.
	void skillLearn(Dictionary<string, object> dict, SIM_Monster baseMonster, SIM_Monster[] materials, UnitEditCommonDefine.Wildcard wildcard)
	{
		useUp(dict, baseMonster, materials);
		bool success = (ServerUtility.ToInt32(dict, "result", 0) != GameDef.MONSTER_SYNTHESIS_RESULT_FAILED);
		playEffect((_script, _begin, _end) => _script.SetupSkillLearn(_begin, _end), baseMonster, materials, success, false,
			success ? UnitEditCommonDefine.MessageType.SkillLearnSuccess : UnitEditCommonDefine.MessageType.SkillLearnFailure, wildcard);
	}
}
