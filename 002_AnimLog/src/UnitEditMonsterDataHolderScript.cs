using UnityEngine;

/// <summary>
/// Lets CardData.CreateMonster find monster data on a card object.
/// </summary>
public class UnitEditMonsterDataHolderScript : MonoBehaviour
{
	public UnitEditMonsterData Data;
}
