// Stand-in for the EZ GUI toolkit: SpriteRoot, the base of sprites and sprite-based controls (size, colour, shown/hidden).
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public abstract class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD
	{
		UPPER_LEFT,
		UPPER_CENTER,
		UPPER_RIGHT,
		MIDDLE_LEFT,
		MIDDLE_CENTER,
		MIDDLE_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT,
		TEXTURE_OFFSET
	}

	public float width;
	public float height;
	public Color color = Color.white;
	// Marks a copy made at run time; a clone does not share its mesh with the original.
	public bool isClone;

	// The scene's setting: the sprite starts hidden, until the code shows it.
	public bool hideAtStart;

	protected Rect m_uvs = new Rect(0f, 0f, 1f, 1f);
	protected bool m_hidden;

	protected virtual void Awake()
	{
		if (hideAtStart)
			Hide(true);
	}

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	public virtual void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public virtual void SetUVs(Rect uv)
	{
		m_uvs = uv;
	}

	public virtual void Hide(bool tf)
	{
		m_hidden = tf;
		Renderer r = GetComponent<Renderer>();
		if (r != null)
			r.enabled = !tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}
}
