/*
 * Renders text into a FontRenderTexture that becomes this object's mesh texture. SetDrawUnit and
 * most SetText overloads split the string at inline colour tags and draw each piece on its own
 * line, stacking downward. The seven-argument SetText draws the string as it is, with no tag
 * parsing. Each of these rebuilds the texture through InitializeTextSettings, so earlier text is
 * lost. AddText draws without clearing and relies on the caller bracketing it with BeginDraw and
 * EndDraw, as SharedSystemFontScript does. Font colour, size, alignment and wrapping are set on
 * the shared TextArea for each draw and stay set for later calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public class SimpleSpriteSystemFont : MonoBehaviour
{
    public enum FontStyle
    {
        None,
        Bold,
        Italic,
    }

	/// <summary>
	/// One colour run of the parsed text; ParseText fills m_DrawUnits with these in string order.
	/// </summary>
	protected struct DrawUnit
	{
		public string text;
		public Color32 col;
	}

	public string m_Text;
	public Color32 m_Color = new Color32(255, 255, 255, 255);
	public FontRenderTexture.EAlign m_Align;
	public FontStyle m_FontStyle;
	public float m_FontSize = 20f;
	public float m_WrappingWidth = 2048f;
	
	private FontRenderTexture m_TextArea;
	public FontRenderTexture TextArea { get { return m_TextArea; } }

	public Vector2 m_TextAreaSize = Vector2.zero;

	protected DrawUnit[] m_DrawUnits = null;

	void Start()
	{
		// Wrapping is kept no wider than the texture.
		if ( m_WrappingWidth > m_TextAreaSize.x )
		{
			m_WrappingWidth = m_TextAreaSize.x;
		}

		// Only an exact empty string skips the first draw.
		if( m_Text == string.Empty )
		{
			return;
		}

		SetText();
	}

	void OnDestroy()
	{
		DestroyTexture();
	}

	public void DestroyTexture()
	{
		if ( m_TextArea == null )
		{
			return;
		}

		m_TextArea.DestroyTexture();
		m_TextArea = null;
	}

	public void InitializeTextSettings()
	{
		// The old texture is released before a new one is made, so each call starts from a blank
		// texture.
		DestroyTexture();

		GetComponent<SimpleSprite>().SetSize( m_TextAreaSize.x, m_TextAreaSize.y );

		m_TextArea = FontRenderTexture.Create();

		m_TextArea.CreateTexture((int)m_TextAreaSize.x, (int)m_TextAreaSize.y);
		GetComponent<MeshRenderer>().material.mainTexture = m_TextArea.texture;

		if ( m_WrappingWidth > m_TextAreaSize.x )
		{
			m_WrappingWidth = m_TextAreaSize.x;
		}
	}

	protected void ParseText( string str, Color32 defaultCol )
	{
		// おそらくこのメソッドが実行されるときは str には必ず何らかの文字列がセットされている前提で
		// str = null || "" の時はチェックしていない.
		// もしここでエラーが発生する場合は前段でチェックして下さい.

		// 改行コード置き換え.
		str = str.Replace("<BR>", "\n");

		// パース.
		var list = new List<DrawUnit>();

		// The order of the tags in the pattern does not matter: each tag colours only the text up
		// to the next tag. The last tag is <cdef>, which falls to the default colour below.
		var regex = new Regex("<cred>|<cgreen>|<cgray>|<cwhite>|<cyellow>|<cdef>");
		var match = regex.Match(str);
		int startIndex = 0;

		while( match.Success )
		{
			// マッチした文字列の手前にある文字列.

			var len = match.Index - startIndex;

			// Text before the first tag uses the default colour. For "A<cred>B<BR>C", after <BR>
			// becomes "\n", this gives "A" in the default colour and then "B\nC" in red.
			if (len > 0)
			{
				var unit = new DrawUnit();
				unit.col = defaultCol;	// ここはデフォルト色を使用する.
				unit.text = str.Substring( startIndex, len );
				list.Add( unit );
			}

			// マッチした文字列と色の設定.

			string matchstr = match.Value;
			startIndex = match.Index + matchstr.Length;
			
			match = match.NextMatch();

			// マッチした文字列の後ろにある文字列.

			int next = 0;
			if( match.Success )
			{
				next = match.Index;
			}
			else
			{
				next = str.Length;
			}

			len = next - startIndex;

			// Adjacent tags such as "<cred><cgreen>X" leave an empty run that is dropped, so only
			// X is kept, in green.
			if(len > 0)
			{
				// content
				Color32 col;

				if( matchstr.Contains("<cred>") )
				{
					col = AppDef.COLOR_RED;
				}
				else if( matchstr.Contains("<cgreen>") )
				{
					col = AppDef.COLOR_GREEN;
				}
				else if( matchstr.Contains("<cgray>") )
				{
					col = AppDef.COLOR_GRAY;
				}
				else if( matchstr.Contains("<cwhite>") )
				{
					col = AppDef.COLOR_WHITE;
				}
				else if( matchstr.Contains("<cyellow>") )
				{
					col = AppDef.COLOR_YELLOW;
				}
				else
				{
					col = defaultCol;
				}

				// 文字列.
				string subStr = str.Substring( startIndex, len );
				var unit = new DrawUnit();
				unit.col = col;
				unit.text = subStr;

				list.Add( unit );
			}

			startIndex = next;
		}

		// タグが無いものの処理.

		int lastLen = str.Length - startIndex;

		// With no tags at all, the whole string becomes one default-coloured unit.
		if (lastLen > 0)
		{
			var unit = new DrawUnit();
			unit.col = defaultCol;
			unit.text = str.Substring( startIndex, lastLen );
			list.Add( unit );
		}

		m_DrawUnits = new DrawUnit[ list.Count ];
		for (int i = 0; i < list.Count; i++)
		{
			m_DrawUnits[i] = list[i];
		}

		list = null;
	}

	public virtual void SetText()
	{
		// Anchors the text at the centre of the text area and parses colour tags.
		SetDrawUnit( new Vector2(m_TextAreaSize.x * 0.5f, m_TextAreaSize.y * 0.5f), m_Text, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}

	public void SetText( Vector2 pos, string str )
	{	
		SetDrawUnit( pos, str, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}

	public void SetText( Vector2 pos, string str, Color32 col )
	{
		SetDrawUnit( pos, str, col, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}

	public void SetText(  Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align )
	{
		SetDrawUnit( pos, str, col, align, m_FontStyle, m_FontSize, m_WrappingWidth);
	}

	public void SetText(  Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style )
	{
		SetDrawUnit( pos, str, col, align, font_style, m_FontSize, m_WrappingWidth );
	}

	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size )
	{
		SetDrawUnit( pos, str, col, align, font_style, font_size, m_WrappingWidth );
	}

	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size )
	{
		SetDrawUnit( pos, str, col, align, m_FontStyle, font_size, m_WrappingWidth );
	}

	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size, float wrapping_width )
	{
		SetDrawUnit( pos, str, col, align, m_FontStyle, font_size, wrapping_width );
	}

	/// <summary>
	/// Unlike the shorter overloads, this one calls AddText directly, so colour tags are drawn as
	/// literal text.
	/// </summary>
	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width )
	{
		InitializeTextSettings();

		m_TextArea.BeginDraw();

		AddText( pos, str, col, align, font_style, font_size, wrapping_width );
		
		m_TextArea.EndDraw();
	}

	public void SetDrawUnit( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width )
	{
		ParseText( str, col );	// ここでインライン色設定.

		InitializeTextSettings();

		m_TextArea.BeginDraw();

		// Each unit starts on a new line below the previous one, with x unchanged. The gap is
		// height + 4 from AddDrawUnit plus 4 here. Starting at y=256 with a 20-pixel unit, the
		// next unit starts at y=284.
		for ( int i = 0; i < m_DrawUnits.Length; i++ )
		{
			pos = AddDrawUnit( pos, ref m_DrawUnits[i], align, font_style, font_size, wrapping_width );
			pos.y += 4; // 固定値で余裕を持たせる為の補正.
		}

		m_TextArea.EndDraw();
	}

	public void ChangeText( string str )
	{
		// ChangeText goes through SetText(pos, str), so it also parses tags and rebuilds the
		// texture.
		ChangeText( new Vector2( m_TextAreaSize.x * 0.5f, m_TextAreaSize.y * 0.5f ), str );
	}

	public void ChangeText( Vector2 pos, string str )
	{
		SetText( pos, str );
	}

	public void AddText( Vector2 pos, string str )
	{
		AddText( pos, str, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}

	public void AddText( Vector2 pos, string str, Color32 col )
	{
		AddText( pos, str, col, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	
	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align )
	{
		AddText( pos, str, col, align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}

	public void AddText(  Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style )
	{
		AddText( pos, str, col, align, font_style, m_FontSize, m_WrappingWidth );
	}

	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size )
	{
		AddText( pos, str, col, align, font_style, font_size, m_WrappingWidth );
	}

	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size )
	{
		AddText( pos, str, col, align, m_FontStyle, font_size, m_WrappingWidth );
	}

	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size, float wrapping_width )
	{
		AddText( pos, str, col, align, m_FontStyle, font_size, wrapping_width );
	}

	/// <summary>
	/// Draws on top of whatever the current BeginDraw/EndDraw pass already holds. m_TextArea must
	/// exist, which means InitializeTextSettings has run.
	/// </summary>
	public virtual void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width )
	{
		// コードページ文字列化.
		System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding(true);
		byte[] byBuff = utf8.GetBytes( str );
		string texttochar = utf8.GetString( byBuff );

		// テキストエリアに書き込み.
		m_TextArea.SetFontColorARGB ( col.a, col.r, col.g, col.b );

		m_FontStyle = font_style;

        m_TextArea.SetFontBold(font_size);

        m_TextArea.SetAlign(align);

		m_TextArea.SetWrappingWidth ( wrapping_width );
		m_TextArea.DrawString ( texttochar, pos.x, pos.y );
	}

	protected Vector2 AddDrawUnit( Vector2 pos, ref DrawUnit unt, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width )
	{
		// コードページ文字列化.
		System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding(true);
		byte[] byBuff = utf8.GetBytes( unt.text );
		string texttochar = utf8.GetString( byBuff );

		// テキストエリアに書き込み.
		m_TextArea.SetFontColorARGB ( unt.col.a, unt.col.r, unt.col.g, unt.col.b );

		m_FontStyle = font_style;

		m_TextArea.SetFontBold( font_size );

		m_TextArea.SetAlign ( align );

		m_TextArea.SetWrappingWidth ( wrapping_width );

		float width = 0, height = 0;
		// Measures with the same size, alignment and wrapping used for drawing.
		m_TextArea.GetStringSize( texttochar, out width, out height );

		// The height is measured before drawing so the returned position can move below this unit.
		m_TextArea.DrawString ( texttochar, pos.x, pos.y );
		
		return new Vector2( pos.x, pos.y + height + 4 ); // 固定値で余裕を持たせる為の補正.
	}

	public void GetStringSize( string str, out float width, out float height )
	{
		// コードページ文字列化.
		System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding(true);
		byte[] byBuff = utf8.GetBytes( str );
		string texttochar = utf8.GetString( byBuff );

		// Measures with the component's default size, alignment and wrapping, not those of any
		// earlier draw, and leaves these settings on TextArea.
		m_TextArea.SetFontBold(m_FontSize);

		m_TextArea.SetAlign(m_Align);

		m_TextArea.SetWrappingWidth ( m_WrappingWidth );

		m_TextArea.GetStringSize ( texttochar, out width, out height );
	}

	// TextArea 内の Font と Text を白紙にする.
	public void BeginDraw()
	{
		m_TextArea.BeginDraw();
	}

	// RFont.DrawString を反映させる.
	public void EndDraw()
	{
		m_TextArea.EndDraw();
	}
}
