/*
 * Overrides SetText so that the anchor point follows the alignment. It uses fractions of the text
 * area: right-bottom on a 512x256 area anchors at (512, 256). The seven-argument SetText it calls
 * does not parse colour tags.
 */
using UnityEngine;

public class SimpleSpriteSystemFont2 : SimpleSpriteSystemFont
{
	public override void SetText()
	{
		Vector2 pos;

		switch (m_Align)
		{
			case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE:
				pos = new Vector2(0.0f, 0.5f);
				break;
			case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE:
				pos = new Vector2(1.0f, 0.5f);
				break;
			case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:
				pos = new Vector2(0.0f, 0.0f);
				break;
			case FontRenderTexture.EAlign.ALIGN_CENTER_TOP:
				pos = new Vector2(0.5f, 0.0f);
				break;
			case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:
				pos = new Vector2(1.0f, 0.0f);
				break;
			case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:
				pos = new Vector2(0.0f, 1.0f);
				break;
			case FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM:
				pos = new Vector2(0.5f, 1.0f);
				break;
			case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:
				pos = new Vector2(1.0f, 1.0f);
				break;
		
			default:
				// Middle-centre and any unlisted alignment anchor at the centre.
				pos = new Vector2(0.5f, 0.5f);
				break;
		}

		SetText( Vector2.Scale(m_TextAreaSize, pos), m_Text, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
}
