using UnityEngine;

/// <summary>
/// A shared system-font texture cut into equal cells of the sprite size given to Create; GetRect
/// hands out the cells left to right, then top to bottom.
/// </summary>
public class SharedSystemFont2Script : SharedSystemFontBaseScript
{
	Vector2 m_SpriteSize;
	int m_NextIndex;

	public void Create( int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize )
	{
		CreateTexture( textAreaSizeX, textAreaSizeY );
		m_SpriteSize = spriteSize;
		m_NextIndex = 0;
	}

	/// <summary>
	/// The next free cell, e.g. with 256x32 cells on a 512 wide texture the third call gives
	/// (0, 32, 256, 32). When every cell is taken it starts again at the first, so its earlier
	/// text is drawn over.
	/// </summary>
	public Rect GetRect()
	{
		int cols = Mathf.Max( 1, (int)(m_TextAreaSizeX / Mathf.Max( 1f, m_SpriteSize.x )) );
		int rows = Mathf.Max( 1, (int)(m_TextAreaSizeY / Mathf.Max( 1f, m_SpriteSize.y )) );

		if( m_NextIndex >= cols * rows )
		{
			Debug.LogWarning( "SharedSystemFont2Script: no free rect left, reusing the first" );
			m_NextIndex = 0;
		}

		int index = m_NextIndex;
		m_NextIndex++;

		return new Rect( (index % cols) * m_SpriteSize.x, (index / cols) * m_SpriteSize.y, m_SpriteSize.x, m_SpriteSize.y );
	}
}
