/*
 * Holds the text, UV and layout settings that other code reads to place one piece of sprite text.
 */
using UnityEngine;


public class SimpleSpriteSystemFontUV : MonoBehaviour
{
	public string m_Text;
	public bool m_TranslateText;
	public Vector2 m_UV;
	public FontRenderTexture.EAlign m_Align;
	public float m_FontSize = 20.0f;
	public float m_WrappingWidth;

	public void Set( string text, Vector2 uv )
	{
		m_Text = text;
		m_UV = uv;
	}

	public void Set( string text, float v )
	{
		m_Text = text;
		m_UV.y = v;
	}

	void Start()
	{
	}

	public void SetTranslateText()
	{
		if (!m_TranslateText)
		{
			return;
		}

		// The text is replaced only when translation is enabled and returns a non-empty string.
		var translatedStr = MLTableForSprite.Translate( m_Text );
		if ( translatedStr != string.Empty )
		{
			m_Text = translatedStr;
		}
		else
		{
		}
	}

	public SimpleSprite GetSimpleSprite()
	{
		return GetComponent<SimpleSprite>();
	}
}
