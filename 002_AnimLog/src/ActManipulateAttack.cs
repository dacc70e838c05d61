using UnityEngine;

/// <summary>
/// A character's attack order for this frame, made by its input or its AI and carried out by
/// ExecManiAttack: the pad button pressed for it (ActPad, the attack buttons are 4 to 7), -1 none.
/// </summary>
public class ActManipulateAttack
{
	public	int		button	= -1;
}
