using UnityEngine;

/// <summary>
/// A player skill: which target its change applies to.
/// </summary>
[System.Serializable]
public class ActPlayerSkillData
{
	public	ACT_SKILL_CHANGE_TGT	skill_change_tgt;
}
