// Stand-in for the EZ GUI toolkit: IEZDragDrop, what a control that can be dragged and dropped offers.
using UnityEngine;

public interface IEZDragDrop
{
	GameObject gameObject { get; }
	Transform transform { get; }
	// Set by whoever received a drop, so the dragged control knows not to fly back.
	bool DropHandled { get; set; }
}
