// Stand-in for the EZ GUI toolkit: POINTER_INFO, one pointer (touch or mouse) event given to a control.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG
	}

	public int id;
	public INPUT_EVENT evt;
	public IUIObject targetObj;
	public Vector3 inputDelta;
}
