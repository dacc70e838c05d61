using UnityEngine;

/// <summary>
/// Card button of the unit edit screen: a UIButton whose drag can be held while a drop is being
/// confirmed (Pause) and then let go or sent back (Restart).
/// </summary>
public class UnitEditUIButtonScript : UIButton
{
	private bool m_IsPause;

	/// <summary>
	/// Holds the button: input is ignored until Restart.
	/// </summary>
	public void Pause()
	{
		m_IsPause = true;
	}

	/// <summary>
	/// Lets the button take input again. cancelDrag sends the card back: the drag-drop delegate is
	/// told CancelDone, as when a drag ends without a drop.
	/// </summary>
	public void Restart(bool cancelDrag)
	{
		m_IsPause = false;
		if (cancelDrag && m_dragDropDelegate != null)
		{
			m_dragDropDelegate(new EZDragDropParams(EZDragDropEvent.CancelDone, this, new POINTER_INFO()));
		}
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (m_IsPause)
		{
			return;
		}
		base.OnInput(ref ptr);
	}
}
