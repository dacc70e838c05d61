using UnityEngine;

/// <summary>
/// A character's move order for this frame, made by its input or its AI and carried out by
/// ExecManiMove: the way to go on the ground (zero stands) and its kind.
/// </summary>
public class ActManipulateMove
{
	public	Vector3			dir		= Vector3.zero;
	public	MANI_MOVE_TYPE	type	= MANI_MOVE_TYPE.STOP;
}
