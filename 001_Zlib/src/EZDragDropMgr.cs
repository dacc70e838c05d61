/*
 * Declares the callback signature for drag-and-drop notifications and the set of drag event kinds.
 */
using UnityEngine;


public delegate void EZDragDropDelegate( EZDragDropParams parms );

public enum EZDragDropEvent
{
	Begin,
	Update,
	DragEnter,
	DragExit,
	Cancelled,
	CancelDone,
	Dropped
};
