using UnityEngine;

/// <summary>
/// A character's move order for this frame, made by its input or its AI and carried out by
/// ExecManiMove.
/// </summary>
public class ActManipulateMove
{
}
