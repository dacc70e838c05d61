using UnityEngine;

/// <summary>
/// A text drawn into the texture of a SharedSystemFontScript (m_SharedSystemFont, or else the
/// nearest one above this object) as one of its TextDataUnits, placed by the SpriteText anchor
/// m_TextSprite through SysFontAnchor. Setting Text redraws the shared texture; a direct change of
/// m_Text is picked up in the next Update.
/// </summary>
public class SystemText_SharedScript : MonoBehaviour
{
	public string m_Text = string.Empty;
	public SharedSystemFontScript m_SharedSystemFont;
	public SpriteText m_TextSprite;
	// 共有テクスチャ内での描画順.
	public int m_Order;
	public Color m_Color = Color.white;
	public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
	public float m_FontSize = 20f;

	SharedSystemFontScript m_Registered;
	string m_DrawnText;

	public string Text
	{
		get { return m_Text; }
		set
		{
			m_Text = value != null ? value : string.Empty;
			Redraw();
		}
	}

	void Start()
	{
		Redraw();
	}

	void Update()
	{
		if( m_Text != m_DrawnText )
		{
			Redraw();
		}
	}

	void OnDisable()
	{
		// 非表示になったら描画から外す.
		if( m_Registered != null && m_Registered.GetFont() != null )
		{
			m_Registered.DrawText();
		}
	}

	SharedSystemFontScript sharedFont()
	{
		if( m_SharedSystemFont != null )
		{
			return m_SharedSystemFont;
		}
		return GetComponentInParent<SharedSystemFontScript>();
	}

	/// <summary>
	/// Registers this text once with its shared font and redraws the whole shared texture; without
	/// a shared font (or before it has made its texture) the text is only held.
	/// </summary>
	public void Redraw()
	{
		var shared = sharedFont();
		if( shared == null )
		{
			return;
		}
		if( m_Registered != shared )
		{
			m_Registered = shared;
			shared.AddTextDataUnit( new TextDataUnit( m_Order, drawText, () => Vector2.zero ) );
		}
		if( shared.GetFont() == null || shared.GetFont().TextArea == null )
		{
			return;
		}
		shared.DrawText();
	}

	void drawText( SimpleSpriteSystemFont sf, Vector2 pos )
	{
		m_DrawnText = m_Text;
		// Destroyed or hidden texts stay in the shared list but draw nothing.
		if( this == null || !isActiveAndEnabled || string.IsNullOrEmpty( m_Text ) )
		{
			return;
		}

		if( m_TextSprite != null )
		{
			SysFontAnchor.DrawColor( sf, m_TextSprite.gameObject, m_Text, sf.m_TextAreaSize.x, sf.m_TextAreaSize.y, m_TextSprite.color );
		}
		else
		{
			sf.AddText( pos, m_Text, m_Color, m_Align, m_FontSize );
		}
	}
}
