using UnityEngine;

/// <summary>
/// What a character's equipment slots give: status resistances, elements, race-killer bonuses, enchant chances and abilities.
/// </summary>
[System.Serializable]
public class ActParamSlotData
{
	public	ActStParamData	st_param	= new ActStParamData();
	public	ActAttributeParam	attribute	= new ActAttributeParam();
	public	int[]	killer_hosei;
	public	int[]	enc_prob;
	public	int[]	ability;
}
