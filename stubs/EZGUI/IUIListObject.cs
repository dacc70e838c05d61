// Stand-in for the EZ GUI toolkit: IUIListObject, what an item of a UIScrollList offers (its place, text, selection, edges and clipping).
using UnityEngine;

public interface IUIListObject : IUIObject
{
	// The item's position in its list, from 0.
	int Index { get; set; }
	bool selected { get; set; }
	string Text { get; set; }
	SpriteText TextObj { get; }
	// The list's viewable area (in the list's space) the item is clipped to, while Clipped.
	Rect ClippingRect { get; set; }
	bool Clipped { get; set; }
	// The item's upper-left and lower-right corners in its own space, as FindOuterEdges last measured them.
	Vector2 TopLeftEdge { get; }
	Vector2 BottomRightEdge { get; }
	void FindOuterEdges();
	void SetList(UIScrollList list);
	UIScrollList GetScrollList();
}
