// Stand-in for the EZ GUI toolkit: SimpleSprite, a sprite showing one texture region (nothing is drawn).
using UnityEngine;

public class SimpleSprite : SpriteRoot
{
	protected Texture m_texture;
	protected Material m_material;
	protected Vector2 m_lowerLeftPixel;
	protected Vector2 m_pixelDimensions;
	protected Vector2 m_pixelToUV = Vector2.one;

	public void SetTexture(Texture tex)
	{
		m_texture = tex;
	}

	public void SetMaterial(Material mat)
	{
		m_material = mat;
	}

	public void SetPixelToUV(int texWidth, int texHeight)
	{
		m_pixelToUV = new Vector2(texWidth <= 0 ? 1f : 1f / texWidth, texHeight <= 0 ? 1f : 1f / texHeight);
	}

	public void SetLowerLeftPixel(Vector2 lowerLeft)
	{
		m_lowerLeftPixel = lowerLeft;
	}

	public void SetLowerLeftPixel(int x, int y)
	{
		SetLowerLeftPixel(new Vector2(x, y));
	}

	public void SetPixelDimensions(Vector2 size)
	{
		m_pixelDimensions = size;
	}

	public void SetPixelDimensions(int x, int y)
	{
		SetPixelDimensions(new Vector2(x, y));
	}

	// The UVs follow from the lower-left pixel and the pixel size of the region.
	public void UpdateUVs()
	{
		SetUVs(new Rect(m_lowerLeftPixel.x * m_pixelToUV.x, m_lowerLeftPixel.y * m_pixelToUV.y,
			m_pixelDimensions.x * m_pixelToUV.x, m_pixelDimensions.y * m_pixelToUV.y));
	}
}
