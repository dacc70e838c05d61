// Stand-in for the EZ GUI toolkit: UIScrollList, a list of items laid out one after another under it and scrolled through a viewable area; items are added, counted, fetched, selected and removed.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public enum ORIENTATION
	{
		HORIZONTAL,
		VERTICAL
	}

	public ORIENTATION orientation = ORIENTATION.VERTICAL;
	// The size of the window the items are seen through; the list's object is at its centre.
	public Vector2 viewableArea;
	// The gap between two items.
	public float itemSpacing;
	// A slider that shows and sets the scroll position.
	public UISlider slider;
	// How an animated scroll to an item eases in.
	public EZAnimation.EASING_TYPE snapEasing = EZAnimation.EASING_TYPE.ExponentialOut;
	// Sent methodToInvoke (by SendMessage) when an animated scroll stops on its item.
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;

	protected List<IUIListObject> items = new List<IUIListObject>();
	protected IUIListObject selectedItem;
	// The object the items are parented to; it moves to scroll them.
	protected GameObject mover;
	// 0 shows the start of the items, 1 their end.
	protected float scrollPos;
	// The length of all items with their spacing, along the list.
	protected float contentExtents;

	// An animated scroll running (see ScrollToItem).
	protected bool autoScrolling;
	protected float scrollFrom;
	protected float scrollTo;
	protected float scrollDuration;
	protected float scrollElapsed;
	protected EZAnimation.EASING_TYPE scrollEasing;

	public int Count
	{
		get { return items.Count; }
	}

	public float ContentExtents
	{
		get { return contentExtents; }
	}

	// How much of the items does not fit in the viewable area (0 when all fit).
	public float UnviewableArea
	{
		get { return Mathf.Max(0f, contentExtents - ViewLength); }
	}

	public float ScrollPosition
	{
		get { return scrollPos; }
		set { ScrollListTo(value); }
	}

	// True while an animated scroll is running.
	public bool IsScrolling
	{
		get { return autoScrolling; }
	}

	/// <summary>The selected item, or null; setting it unselects the one before.</summary>
	public IUIListObject SelectedItem
	{
		get { return selectedItem; }
		set
		{
			if (selectedItem != null)
				selectedItem.selected = false;
			selectedItem = value;
			if (selectedItem != null)
				selectedItem.selected = true;
		}
	}

	protected float ViewLength
	{
		get { return orientation == ORIENTATION.VERTICAL ? viewableArea.y : viewableArea.x; }
	}

	protected Transform Mover
	{
		get
		{
			if (mover == null)
			{
				mover = new GameObject("Mover");
				mover.transform.parent = transform;
				mover.transform.localPosition = Vector3.zero;
			}
			return mover.transform;
		}
	}

	/// <summary>
	/// Adds an object at the end of the list: its list item component (UIListItemContainer,
	/// UIListItem) joins the list and the object is parented under it. An object without one is
	/// refused, as by the toolkit.
	/// </summary>
	public void AddItem(GameObject itemGO)
	{
		if (itemGO == null)
			return;
		IUIListObject item = itemGO.GetComponent(typeof(IUIListObject)) as IUIListObject;
		if (item == null)
		{
			Debug.LogWarning("GameObject \"" + itemGO.name + "\" has no list item component to be added to scroll list \"" + name + "\"");
			return;
		}
		if (items.Contains(item))
			return;
		itemGO.transform.parent = Mover;
		item.SetList(this);
		items.Add(item);
		PositionItems();
	}

	/// <summary>The item at that index, or null outside the list.</summary>
	public IUIListObject GetItem(int index)
	{
		if (index < 0 || index >= items.Count)
			return null;
		return items[index];
	}

	/// <summary>Takes the item at that index out of the list, destroying its object or unparenting it.</summary>
	public void RemoveItem(int index, bool destroy)
	{
		if (index < 0 || index >= items.Count)
			return;
		IUIListObject item = items[index];
		items.RemoveAt(index);
		Release(item, destroy);
		PositionItems();
	}

	public void RemoveItem(IUIListObject item, bool destroy)
	{
		RemoveItem(items.IndexOf(item), destroy);
	}

	/// <summary>Takes every item out of the list (see RemoveItem) and scrolls back to the start.</summary>
	public void ClearList(bool destroy)
	{
		List<IUIListObject> old = new List<IUIListObject>(items);
		items.Clear();
		foreach (IUIListObject item in old)
			Release(item, destroy);
		scrollPos = 0f;
		autoScrolling = false;
		PositionItems();
	}

	protected void Release(IUIListObject item, bool destroy)
	{
		if (item == selectedItem)
			SelectedItem = null;
		item.SetList(null);
		if (item.gameObject == null)
			return;
		if (destroy)
			Destroy(item.gameObject);
		else
			item.transform.parent = null;
	}

	/// <summary>Measures the items again and lays them out (after their sizes changed).</summary>
	public void RepositionItems()
	{
		PositionItems();
	}

	/// <summary>
	/// Lays the items out one after another from the start of the viewable area (the top of a
	/// vertical list, the left of a horizontal one), itemSpacing apart, each clipped to the area.
	/// </summary>
	protected void PositionItems()
	{
		float offset = 0f;
		Rect clip = new Rect(-viewableArea.x * 0.5f, -viewableArea.y * 0.5f, viewableArea.x, viewableArea.y);
		for (int i = 0; i < items.Count; i++)
		{
			IUIListObject item = items[i];
			item.Index = i;
			if (item.gameObject == null)
				continue;
			item.FindOuterEdges();
			Vector2 tl = item.TopLeftEdge;
			Vector2 br = item.BottomRightEdge;
			if (orientation == ORIENTATION.VERTICAL)
			{
				item.transform.localPosition = new Vector3(0f, viewableArea.y * 0.5f - offset - tl.y, 0f);
				offset += tl.y - br.y;
			}
			else
			{
				item.transform.localPosition = new Vector3(-viewableArea.x * 0.5f + offset - tl.x, 0f, 0f);
				offset += br.x - tl.x;
			}
			offset += itemSpacing;
			item.ClippingRect = clip;
		}
		contentExtents = items.Count > 0 ? offset - itemSpacing : 0f;
		SetScrollPos(scrollPos);
	}

	// How far along the items the start of this one is.
	protected float ItemOffset(IUIListObject item)
	{
		Vector3 p = item.transform.localPosition;
		if (orientation == ORIENTATION.VERTICAL)
			return viewableArea.y * 0.5f - item.TopLeftEdge.y - p.y;
		return p.x + viewableArea.x * 0.5f + item.TopLeftEdge.x;
	}

	/// <summary>Scrolls at once to a position, 0 the start and 1 the end of the items.</summary>
	public void ScrollListTo(float pos)
	{
		autoScrolling = false;
		SetScrollPos(pos);
	}

	/// <summary>
	/// A finger on the list (on one of its items): DRAG moves the items with it along the list, PRESS and RELEASE take
	/// hold of the list and let it go.
	/// </summary>
	public virtual void ListDragged(POINTER_INFO ptr)
	{
		autoScrolling = false;
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.DRAG || UnviewableArea <= 0f)
			return;
		float along = orientation == ORIENTATION.VERTICAL ? ptr.inputDelta.y : -ptr.inputDelta.x;
		SetScrollPos(scrollPos + along / UnviewableArea);
	}

	protected void SetScrollPos(float pos)
	{
		scrollPos = Mathf.Clamp01(pos);
		float amount = scrollPos * UnviewableArea;
		if (mover != null)
			mover.transform.localPosition = orientation == ORIENTATION.VERTICAL ? new Vector3(0f, amount, 0f) : new Vector3(-amount, 0f, 0f);
		if (slider != null)
			slider.Value = scrollPos;
	}

	public void ScrollToItem(int index, float scrollTime)
	{
		ScrollToItem(index, scrollTime, snapEasing);
	}

	public void ScrollToItem(IUIListObject item, float scrollTime)
	{
		ScrollToItem(items.IndexOf(item), scrollTime, snapEasing);
	}

	/// <summary>
	/// Scrolls so that the item starts the viewable area (as near as the list's ends allow): at
	/// once when scrollTime is 0, else over scrollTime seconds with that easing.
	/// </summary>
	public void ScrollToItem(int index, float scrollTime, EZAnimation.EASING_TYPE easing)
	{
		if (index < 0 || index >= items.Count)
			return;
		float amount = UnviewableArea;
		float target = amount > 0f ? Mathf.Clamp01(ItemOffset(items[index]) / amount) : 0f;
		if (scrollTime <= 0f)
		{
			ScrollListTo(target);
			return;
		}
		scrollFrom = scrollPos;
		scrollTo = target;
		scrollDuration = scrollTime;
		scrollElapsed = 0f;
		scrollEasing = easing;
		autoScrolling = true;
	}

	protected virtual void Update()
	{
		if (!autoScrolling)
			return;
		scrollElapsed += Time.deltaTime;
		float t = Mathf.Clamp01(scrollElapsed / scrollDuration);
		float eased = scrollEasing == EZAnimation.EASING_TYPE.ExponentialOut && t < 1f ? 1f - Mathf.Pow(2f, -10f * t) : t;
		SetScrollPos(scrollFrom + (scrollTo - scrollFrom) * eased);
		if (t < 1f)
			return;
		autoScrolling = false;
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.DontRequireReceiver);
	}

	// The slider's value-changed delegate: the list follows the slider.
	public void SliderMoved(IUIObject obj)
	{
		UISlider s = obj as UISlider;
		if (s == null)
			return;
		autoScrolling = false;
		SetScrollPos(s.Value);
	}

	// The slider's input delegate: pressing or dragging the slider stops an animated scroll, so the slider alone moves the list.
	public void SliderInputDel(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
			autoScrolling = false;
	}
}
