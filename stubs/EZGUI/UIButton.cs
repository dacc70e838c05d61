// Stand-in for the EZ GUI toolkit: UIButton, a pressable control; a tap calls its delegates and scriptWithMethodToInvoke.methodToInvoke.
// A draggable one follows the finger's moves and is dropped where it is let go; a drop that nothing handled sends it back.
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public AudioSource soundOnClick;
	// Resizes the button to its frame when the state image changes.
	public bool autoResize = true;

	protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;
	protected bool m_isDraggable;
	protected EZDragDropDelegate m_dragDropDelegate;
	protected bool m_dragging;

	public UIButton()
	{
		// One look for each CONTROL_STATE, in its order.
		states = NamedStates("Normal", "Over", "Active", "Disabled");
	}

	public CONTROL_STATE controlState
	{
		get { return m_ctrlState; }
	}

	// A disabled control shows the DISABLED state and ignores input; enabling it goes back to NORMAL.
	public override bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set
		{
			m_controlIsEnabled = value;
			SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED);
		}
	}

	public bool IsDraggable
	{
		get { return m_isDraggable; }
		set { m_isDraggable = value; }
	}

	public void SetControlState(CONTROL_STATE s)
	{
		SetControlState(s, false);
	}

	public void SetControlState(CONTROL_STATE s, bool suppressTransitions)
	{
		m_ctrlState = s;
		m_controlIsEnabled = s != CONTROL_STATE.DISABLED;
		SetState((int)s);
	}

	public void SetDragDropDelegate(EZDragDropDelegate del)
	{
		m_dragDropDelegate = del;
	}

	void DragDrop(EZDragDropEvent evt, POINTER_INFO ptr)
	{
		if (m_dragDropDelegate != null)
			m_dragDropDelegate(new EZDragDropParams(evt, this, ptr));
	}

	/// <summary>
	/// A draggable button starts a drag at the first move of the finger (Begin) and follows it (Update);
	/// letting it go drops it (Dropped), and a drop that nothing marked handled then is cancelled at once
	/// and the button is back (Cancelled, CancelDone).
	/// </summary>
	protected override bool OnDragInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && m_isDraggable && ptr.inputDelta != Vector3.zero)
		{
			transform.position += ptr.inputDelta;
			DragDrop(m_dragging ? EZDragDropEvent.Update : EZDragDropEvent.Begin, ptr);
			m_dragging = true;
			return false;
		}
		if (!m_dragging || (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE && ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE_OFF && ptr.evt != POINTER_INFO.INPUT_EVENT.TAP))
			return false;
		m_dragging = false;
		m_dropHandled = false;
		DragDrop(EZDragDropEvent.Dropped, ptr);
		if (!m_dropHandled)
		{
			DragDrop(EZDragDropEvent.Cancelled, ptr);
			DragDrop(EZDragDropEvent.CancelDone, ptr);
		}
		return true;
	}

	/// <summary>
	/// The state follows the press, and on the whenToInvoke event the click sound plays, the
	/// value-changed delegate is told and scriptWithMethodToInvoke is sent methodToInvoke (see
	/// AutoSpriteControlBase.OnInput).
	/// </summary>
	protected override void OnInputEvent(ref POINTER_INFO ptr)
	{
		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
			case POINTER_INFO.INPUT_EVENT.DRAG:
				SetControlState(CONTROL_STATE.ACTIVE);
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				// The input delegate may have disabled the button.
				if (m_controlIsEnabled)
					SetControlState(CONTROL_STATE.NORMAL);
				break;
		}

		if (ptr.evt != whenToInvoke)
			return;
		if (soundOnClick != null)
			soundOnClick.Play();
		ValueChanged();
		InvokeMethod();
	}
}
