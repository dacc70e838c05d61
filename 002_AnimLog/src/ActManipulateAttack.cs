using UnityEngine;

/// <summary>
/// A character's attack order for this frame, made by its input or its AI and carried out by
/// ExecManiAttack.
/// </summary>
public class ActManipulateAttack
{
}
