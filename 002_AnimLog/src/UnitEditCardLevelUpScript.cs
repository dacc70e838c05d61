using UnityEngine;

/// <summary>
/// The level-up mark that a monster card carries while its monster has status points left to
/// share out (UnitEditInstantiateCard.SetLevelUp): tapped, it opens the status point window of
/// the card's monster.
/// </summary>
public class UnitEditCardLevelUpScript : MonoBehaviour
{
	void TapLevelUp()
	{
		UnitEditMonsterDataHolderScript holder = (transform.parent != null) ? transform.parent.GetComponent<UnitEditMonsterDataHolderScript>() : null;
		if (holder != null && holder.Data != null)
		{
			UnitEditApplicationScript.OpenStatusPointWindow(holder.Data);
		}
	}
}
