using UnityEngine;

/// <summary>
/// Lets the unit layout find the unit (and its field) that a unit object shows; Data is null
/// for a unit the player has not got.
/// </summary>
public class UnitEditUnitDataHolderScript : MonoBehaviour
{
	public UnitEditUnitData Data;
	public UnitEditFieldData FieldData;
}
