// Stand-in for the EZ GUI toolkit: UIListItem, a button that is an item of a UIScrollList; a tap selects it in its list, then acts as a button.
using UnityEngine;

public class UIListItem : UIButton, IUIListObject
{
	protected UIScrollList m_list;
	protected int m_index;
	protected bool m_selected;
	protected bool m_clipped;
	protected Rect m_clippingRect;
	protected Vector2 m_topLeftEdge;
	protected Vector2 m_bottomRightEdge;

	public int Index
	{
		get { return m_index; }
		set { m_index = value; }
	}

	// Whether the item is its list's selected one (the list sets it; see UIScrollList.SelectedItem).
	public bool selected
	{
		get { return m_selected; }
		set { m_selected = value; }
	}

	public SpriteText TextObj
	{
		get { return spriteText; }
	}

	public Rect ClippingRect
	{
		get { return m_clippingRect; }
		set
		{
			m_clippingRect = value;
			m_clipped = true;
		}
	}

	public bool Clipped
	{
		get { return m_clipped; }
		set { m_clipped = value; }
	}

	public Vector2 TopLeftEdge
	{
		get { return m_topLeftEdge; }
	}

	public Vector2 BottomRightEdge
	{
		get { return m_bottomRightEdge; }
	}

	// The item's edges are those of its sprite, centred on it.
	public void FindOuterEdges()
	{
		m_topLeftEdge = new Vector2(-width * 0.5f, height * 0.5f);
		m_bottomRightEdge = new Vector2(width * 0.5f, -height * 0.5f);
	}

	public void SetList(UIScrollList list)
	{
		m_list = list;
	}

	public UIScrollList GetScrollList()
	{
		return m_list;
	}

	protected override void OnInputEvent(ref POINTER_INFO ptr)
	{
		if (ptr.evt == whenToInvoke && m_list != null)
			m_list.SelectedItem = this;
		base.OnInputEvent(ref ptr);
	}
}
