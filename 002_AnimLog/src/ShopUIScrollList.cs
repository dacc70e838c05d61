using UnityEngine;

/// <summary>
/// A scroll list that snaps to its items: the item nearest the snap point is the one selected.
/// The snap point is the start of the viewable area, where ScrollToItem brings an item. When the
/// list comes to rest at another item, the method the scene wires to the list is sent with that
/// row's pack (a row of the shop's pack list), else with the item itself.
/// </summary>
[AddComponentMenu("")]
public class ShopUIScrollList : UIScrollList
{
	// How long the list takes to snap to the nearest item once let go.
	public float			snapTime = 0.2f;

	protected MonoBehaviour	m_SnapScript;
	protected string		m_SnapMethod;
	protected IUIListObject	m_Snapped;
	protected bool			m_Held;

	private void Start()
	{
		// The list sends the scene's method itself, with the item it rests at, rather than at the
		// end of each scroll without one.
		m_SnapScript = scriptWithMethodToInvoke;
		m_SnapMethod = methodToInvoke;
		scriptWithMethodToInvoke = null;
	}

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

	/// <summary>Let go, the list slides to the item nearest the snap point.</summary>
	public override void ListDragged(POINTER_INFO ptr)
	{
		base.ListDragged(ptr);
		m_Held = (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			IUIListObject nearest = GetNearestItem();
			if (nearest != null)
			{
				ScrollToItem(nearest, snapTime);
			}
		}
	}

	protected override void Update()
	{
		base.Update();
		// Only a list at rest has stopped at an item.
		if (m_Held || IsScrolling)
		{
			return;
		}
		IUIListObject item = GetNearestItem();
		if (item == m_Snapped)
		{
			return;
		}
		m_Snapped = item;
		if (item == null || m_SnapScript == null || string.IsNullOrEmpty(m_SnapMethod))
		{
			return;
		}
		ShopPackScript row = item.gameObject.GetComponent<ShopPackScript>();
		m_SnapScript.SendMessage(m_SnapMethod, row != null ? (object)row.data : item, SendMessageOptions.DontRequireReceiver);
	}
}
