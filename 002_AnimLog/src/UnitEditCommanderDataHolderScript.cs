/*
 * Attaches a UnitEditCommanderData to a card GameObject so that CardData.CreateCommander can read
 * it back.
 */
using UnityEngine;

public class UnitEditCommanderDataHolderScript : MonoBehaviour
{
	public UnitEditCommanderData Data;
}
