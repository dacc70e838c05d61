using UnityEngine;

/// <summary>
/// The defender's side of a damage calculation.
/// </summary>
[System.Serializable]
public class ActDamageCalcDfData
{
	public	ActParamData	param;
	public	ActParamBuffData	buff_data;
	public	ActParamSlotData	slot_data;
}
