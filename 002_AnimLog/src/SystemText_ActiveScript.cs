using UnityEngine;

/// <summary>
/// One line of text drawn through the device's system font into a cell of a
/// SystemText_ActiveManagerScript texture. The manager is m_Manager, or else the nearest one
/// above this object. Setting Text redraws; a direct change of m_Text is picked up in the next
/// Update. Hidden or disabled texts give their cell back.
/// </summary>
public class SystemText_ActiveScript : MonoBehaviour
{
	public string m_Text = string.Empty;
	public SystemText_ActiveManagerScript m_Manager;
	public Color m_Color = Color.white;
	public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
	public float m_FontSize = 20f;

	// 登録中のマネージャーと最後に描いた内容.
	SystemText_ActiveManagerScript m_Registered;
	string m_DrawnText;
	Color m_DrawnColor;
	FontRenderTexture.EAlign m_DrawnAlign;

	public string Text
	{
		get { return m_Text; }
		set
		{
			m_Text = value != null ? value : string.Empty;
			Invalidate();
		}
	}

	public SystemText_ActiveManagerScript Manager
	{
		get
		{
			if( m_Manager != null )
			{
				return m_Manager;
			}
			return GetComponentInParent<SystemText_ActiveManagerScript>();
		}
		set
		{
			m_Manager = value;
			Invalidate();
		}
	}

	protected virtual void OnEnable()
	{
		attach();
	}

	protected virtual void Start()
	{
		attach();
	}

	protected virtual void Update()
	{
		attach();
		if( m_Text != m_DrawnText || GetColor() != m_DrawnColor || GetAlign() != m_DrawnAlign )
		{
			if( m_Registered != null )
			{
				m_Registered.Invalidate();
			}
		}
	}

	protected virtual void OnDisable()
	{
		detach();
	}

	protected virtual void OnDestroy()
	{
		detach();
	}

	/// <summary>
	/// Registers with the current manager (moving from an earlier one) and asks it to redraw.
	/// </summary>
	public void Invalidate()
	{
		attach();
		if( m_Registered != null )
		{
			m_Registered.Invalidate();
		}
	}

	void attach()
	{
		if( !isActiveAndEnabled )
		{
			return;
		}
		var manager = Manager;
		if( manager == m_Registered )
		{
			return;
		}
		detach();
		m_Registered = manager;
		if( m_Registered != null )
		{
			m_Registered.AddText( this );
		}
	}

	void detach()
	{
		if( m_Registered != null )
		{
			m_Registered.RemoveText( this );
			m_Registered = null;
		}
	}

	public virtual Color GetColor()
	{
		return m_Color;
	}

	public virtual FontRenderTexture.EAlign GetAlign()
	{
		return m_Align;
	}

	public virtual float GetFontSize()
	{
		return m_FontSize;
	}

	/// <summary>
	/// Called by the manager between BeginDraw and EndDraw: draws m_Text at the point of the cell
	/// that matches the alignment (the centre for ALIGN_CENTER_MIDDLE), wrapped at the cell width.
	/// </summary>
	public virtual void DrawText( SimpleSpriteSystemFont sf, Rect cell )
	{
		m_DrawnText = m_Text;
		m_DrawnColor = GetColor();
		m_DrawnAlign = GetAlign();

		if( string.IsNullOrEmpty( m_Text ) )
		{
			return;
		}

		sf.AddText( AlignPoint( cell, m_DrawnAlign ), m_Text, m_DrawnColor, m_DrawnAlign, GetFontSize(), cell.width );
	}

	/// <summary>
	/// Shows the cell on this object's sprite: its size in pixels and its UVs, with the texture
	/// rows counted from the top.
	/// </summary>
	public virtual void MapCell( Rect cell, Vector2 textureSize, MeshRenderer fontRenderer )
	{
		SpriteRoot sprite = GetComponent<SpriteRoot>();
		if( sprite == null || textureSize.x <= 0f || textureSize.y <= 0f )
		{
			return;
		}
		sprite.SetSize( cell.width, cell.height );
		sprite.SetUVs( new Rect( cell.x / textureSize.x, 1.0f - (cell.y + cell.height) / textureSize.y, cell.width / textureSize.x, cell.height / textureSize.y ) );

		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		if( meshRenderer != null && fontRenderer != null )
		{
			meshRenderer.material = fontRenderer.material;
		}
	}

	/// <summary>
	/// The point inside the rect that the alignment names, e.g. ALIGN_RIGHT_BOTTOM gives its
	/// lower right corner.
	/// </summary>
	public static Vector2 AlignPoint( Rect rect, FontRenderTexture.EAlign align )
	{
		float ax = 0.5f;
		float ay = 0.5f;
		switch( align )
		{
		case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:		ax = 0.0f; ay = 0.0f; break;
		case FontRenderTexture.EAlign.ALIGN_CENTER_TOP:		ax = 0.5f; ay = 0.0f; break;
		case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:		ax = 1.0f; ay = 0.0f; break;
		case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE:	ax = 0.0f; ay = 0.5f; break;
		case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE:	ax = 1.0f; ay = 0.5f; break;
		case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:	ax = 0.0f; ay = 1.0f; break;
		case FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM:	ax = 0.5f; ay = 1.0f; break;
		case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:	ax = 1.0f; ay = 1.0f; break;
		}
		return new Vector2( rect.x + rect.width * ax, rect.y + rect.height * ay );
	}
}
