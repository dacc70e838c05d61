using UnityEngine;

/// <summary>
/// A scroll list that snaps to its items: the item nearest the snap point is the one selected.
/// The snap point is the start of the viewable area, where ScrollToItem brings an item.
/// </summary>
[AddComponentMenu("")]
public class ShopUIScrollList : UIScrollList
{
	/// <summary>
	/// The item whose start is nearest the start of the viewable area at the current scroll
	/// position (the first of equally near ones), or null when the list is empty.
	/// </summary>
	public IUIListObject GetNearestItem()
	{
		IUIListObject nearest = null;
		float nearestDistance = float.MaxValue;
		float scrolled = ScrollPosition * UnviewableArea;
		for (int i = 0; i < Count; i++)
		{
			IUIListObject item = GetItem(i);
			if (item == null || item.gameObject == null)
			{
				continue;
			}
			float distance = Mathf.Abs(ItemOffset(item) - scrolled);
			if (distance < nearestDistance)
			{
				nearest = item;
				nearestDistance = distance;
			}
		}
		return nearest;
	}
}
