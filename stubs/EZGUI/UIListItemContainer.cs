// Stand-in for the EZ GUI toolkit: UIListItemContainer, an item of a UIScrollList made of the controls, sprites and texts under it; its edges enclose those children.
using System.Collections.Generic;
using UnityEngine;

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	protected UIScrollList m_list;
	protected int m_index;
	protected bool m_selected;
	protected bool m_clipped;
	protected Rect m_clippingRect;
	protected bool m_dropHandled;
	protected SpriteText m_spriteText;
	protected string m_text = string.Empty;
	protected Vector2 m_topLeftEdge;
	protected Vector2 m_bottomRightEdge;
	// The children that make up the item (objects holding a sprite or a text), once scanned.
	protected List<GameObject> m_children = new List<GameObject>();
	protected bool m_scanned;

	public int Index
	{
		get { return m_index; }
		set { m_index = value; }
	}

	public bool selected
	{
		get { return m_selected; }
		set { m_selected = value; }
	}

	public bool DropHandled
	{
		get { return m_dropHandled; }
		set { m_dropHandled = value; }
	}

	// The item's label: the SpriteText on this object or its children.
	public SpriteText spriteText
	{
		get
		{
			if (m_spriteText == null && gameObject != null)
				m_spriteText = GetComponentInChildren<SpriteText>(true);
			return m_spriteText;
		}
		set { m_spriteText = value; }
	}

	public SpriteText TextObj
	{
		get { return spriteText; }
	}

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : m_text; }
		set
		{
			m_text = value ?? string.Empty;
			if (spriteText != null)
				spriteText.Text = m_text;
		}
	}

	// Setting it clips the item's children to the rect again, including children added since.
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

	/// <summary>Finds again the children that make up the item: every object under it holding a sprite or a text.</summary>
	public void ScanChildren()
	{
		m_children.Clear();
		foreach (SpriteRoot sprite in GetComponentsInChildren<SpriteRoot>(true))
			AddChild(sprite.gameObject);
		foreach (SpriteText text in GetComponentsInChildren<SpriteText>(true))
			AddChild(text.gameObject);
		m_scanned = true;
	}

	/// <summary>Counts an object as part of the item (for its edges).</summary>
	public void AddChild(GameObject go)
	{
		if (go != null && !m_children.Contains(go))
			m_children.Add(go);
	}

	/// <summary>
	/// Measures the item: the rectangle, in the item's space, enclosing its active sprites (centred
	/// on their objects) and texts (their lines above, around or below their anchor).
	/// </summary>
	public void FindOuterEdges()
	{
		if (!m_scanned)
			ScanChildren();
		bool any = false;
		float left = 0f, top = 0f, right = 0f, bottom = 0f;
		foreach (GameObject go in m_children)
		{
			if (go == null || !go.activeInHierarchy)
				continue;
			Vector3 p = transform.InverseTransformPoint(go.transform.position);
			foreach (SpriteRoot sprite in go.GetComponents<SpriteRoot>())
				Enclose(ref any, ref left, ref top, ref right, ref bottom,
					p.x - sprite.width * 0.5f, p.y + sprite.height * 0.5f, p.x + sprite.width * 0.5f, p.y - sprite.height * 0.5f);
			foreach (SpriteText text in go.GetComponents<SpriteText>())
			{
				float h = text.GetDisplayLineCount() * text.LineSpan;
				float textTop = p.y;
				switch (text.anchor)
				{
					case SpriteText.Anchor_Pos.Middle_Left:
					case SpriteText.Anchor_Pos.Middle_Center:
					case SpriteText.Anchor_Pos.Middle_Right:
						textTop = p.y + h * 0.5f;
						break;
					case SpriteText.Anchor_Pos.Lower_Left:
					case SpriteText.Anchor_Pos.Lower_Center:
					case SpriteText.Anchor_Pos.Lower_Right:
						textTop = p.y + h;
						break;
				}
				Enclose(ref any, ref left, ref top, ref right, ref bottom, p.x, textTop, p.x, textTop - h);
			}
		}
		m_topLeftEdge = new Vector2(left, top);
		m_bottomRightEdge = new Vector2(right, bottom);
	}

	static void Enclose(ref bool any, ref float left, ref float top, ref float right, ref float bottom,
		float l, float t, float r, float b)
	{
		if (!any)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
			any = true;
			return;
		}
		left = Mathf.Min(left, l);
		top = Mathf.Max(top, t);
		right = Mathf.Max(right, r);
		bottom = Mathf.Min(bottom, b);
	}

	public void SetList(UIScrollList list)
	{
		m_list = list;
	}

	public UIScrollList GetScrollList()
	{
		return m_list;
	}

	// An item destroyed while in a list leaves it.
	public virtual void OnDestroy()
	{
		if (m_list != null)
			m_list.RemoveItem(this, false);
	}
}
