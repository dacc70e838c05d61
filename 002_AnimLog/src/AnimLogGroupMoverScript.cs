/*
 * Starts a group's attack move, going or returning, through the base mover; any value other than
 * ATTACK_GO plays Group_MoveReturn.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogGroupMoverScript : AnimLogObjectMoverScript {

	public enum MOVE_TYPE
	{
		ATTACK_GO,
		ATTACK_RETURN,
	};

	public void
	StartMove(MOVE_TYPE type, Vector3 pos, Vector3 to)
	{
		AnimationState	AnimState;

		switch (type) {
		case MOVE_TYPE.ATTACK_GO:
			AnimState = Anim["Group_MoveGo"];
			break;
		case MOVE_TYPE.ATTACK_RETURN:
		default:
			AnimState = Anim["Group_MoveReturn"];
			break;
		}

		StartMove(AnimState, pos, to);
	}

}
