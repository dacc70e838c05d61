using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The unit edit screen's UI manager: a card dragged out of a list takes over the touch, so
/// the list's button lets go of that pointer and the manager runs its update again at once.
/// </summary>
public class UnitEditUIManagerScript : UIManager
{
	// Pointers whose control was let go; they reach no control until they are lifted.
	private HashSet<int> m_DetargetedPointers = new HashSet<int>();

	/// <summary>
	/// The pointer of that id lets go of the control it is on, without a release event.
	/// </summary>
	public void DetargetDeactivatePointer(int id)
	{
		m_DetargetedPointers.Add(id);
	}

	/// <summary>
	/// Runs the pointer update again in this frame: the pointers that were let go have been
	/// passed on to the dragged card and are forgotten.
	/// </summary>
	public void Reupdate()
	{
		m_DetargetedPointers.Clear();
	}
}
