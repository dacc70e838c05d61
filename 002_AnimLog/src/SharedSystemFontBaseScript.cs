using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One system-font texture that many sprites show parts of: TextWriterScript draws texts into
/// rects of it between DrawBegin and DrawEnd, and each sprite maps its own rect through
/// SetSpriteSizeUVs and SetMaterial. Rects are in texture pixels, rows counted from the top.
/// </summary>
public class SharedSystemFontBaseScript : MonoBehaviour
{
	protected FontRenderTexture m_TextArea;
	protected Material m_Material;
	protected int m_TextAreaSizeX;
	protected int m_TextAreaSizeY;

	// 描画済みの文字列（描画順）.
	protected List<string> m_DrawnTextList = new List<string>();

	/// <summary>
	/// The texts drawn since the last DrawBegin, one a line.
	/// </summary>
	public string Text
	{
		get { return string.Join( "\n", m_DrawnTextList.ToArray() ); }
	}

	protected void CreateTexture( int textAreaSizeX, int textAreaSizeY )
	{
		DestroyTexture();

		m_TextAreaSizeX = textAreaSizeX;
		m_TextAreaSizeY = textAreaSizeY;

		m_TextArea = FontRenderTexture.Create();
		m_TextArea.CreateTexture( textAreaSizeX, textAreaSizeY );

		m_Material = new Material( Shader.Find( "Sprite/Vertex Colored, Fast" ) );
		m_Material.mainTexture = m_TextArea.texture;
	}

	protected void DestroyTexture()
	{
		if( m_TextArea != null )
		{
			m_TextArea.DestroyTexture();
			m_TextArea = null;
		}
		m_DrawnTextList.Clear();
	}

	protected virtual void OnDestroy()
	{
		DestroyTexture();
	}

	/// <summary>
	/// Clears the texture; what was drawn before is gone.
	/// </summary>
	public void DrawBegin()
	{
		m_DrawnTextList.Clear();
		if( m_TextArea != null )
		{
			m_TextArea.BeginDraw();
		}
	}

	public void DrawEnd()
	{
		if( m_TextArea != null )
		{
			m_TextArea.EndDraw();
		}
	}

	/// <summary>
	/// Draws text inside rect at the point the alignment names (its centre for
	/// ALIGN_CENTER_MIDDLE), wrapped at the rect width.
	/// </summary>
	public void SetText( Rect rect, string text, float size, Color color, FontRenderTexture.EAlign align )
	{
		if( text == null )
		{
			text = string.Empty;
		}
		m_DrawnTextList.Add( text );

		if( m_TextArea == null || text.Length == 0 )
		{
			return;
		}

		// UTF8byteに変更後にUTF8Stringに変換し直す（SystemFontRenderManager と同じ）.
		UTF8Encoding utf8 = new UTF8Encoding( true );
		string str = utf8.GetString( utf8.GetBytes( text ) );

		Color32 col = color;
		Vector2 pos = SystemText_ActiveScript.AlignPoint( rect, align );

		m_TextArea.SetFontColorARGB( col.a, col.r, col.g, col.b );
		m_TextArea.SetFontBold( size );
		m_TextArea.SetAlign( align );
		m_TextArea.SetWrappingWidth( rect.width );
		m_TextArea.DrawString( str, pos.x, pos.y );
	}

	/// <summary>
	/// Sizes the sprite to the rect and maps the rect of the texture onto it, e.g. the rect
	/// (0, 0, 256, 128) of a 512x512 texture gives the UVs (0, 0.75, 0.5, 0.25).
	/// </summary>
	public void SetSpriteSizeUVs( SpriteRoot sprite, float x, float y, float width, float height )
	{
		sprite.SetSize( width, height );
		if( m_TextAreaSizeX <= 0 || m_TextAreaSizeY <= 0 )
		{
			return;
		}
		float texW = m_TextAreaSizeX;
		float texH = m_TextAreaSizeY;
		sprite.SetUVs( new Rect( x / texW, 1.0f - (y + height) / texH, width / texW, height / texH ) );
	}

	/// <summary>
	/// Makes the sprite show this texture.
	/// </summary>
	public void SetMaterial( SpriteRoot sprite )
	{
		SimpleSprite simpleSprite = sprite as SimpleSprite;
		if( simpleSprite != null )
		{
			simpleSprite.SetMaterial( m_Material );
		}
		MeshRenderer meshRenderer = sprite.GetComponent<MeshRenderer>();
		if( meshRenderer != null )
		{
			meshRenderer.material = m_Material;
		}
	}
}
