using UnityEngine;

/// <summary>
/// A shared system-font texture whose rects have any size: CreateRect places them left to right
/// in rows, a new row starting below the tallest rect of the row when the width runs out;
/// DestroyRect frees them all.
/// </summary>
public class SharedSystemFont3Script : SharedSystemFontBaseScript
{
	Vector2 m_Cursor = Vector2.zero;
	float m_RowHeight;

	public void Create( int textAreaSizeX, int textAreaSizeY )
	{
		CreateTexture( textAreaSizeX, textAreaSizeY );
		DestroyRect();
	}

	/// <summary>
	/// Reserves a width x height rect. When the texture has no room left it starts again at the
	/// top left, so earlier text is drawn over.
	/// </summary>
	public Rect CreateRect( float width, float height )
	{
		if( m_Cursor.x > 0f && m_Cursor.x + width > m_TextAreaSizeX )
		{
			// 次の行へ.
			m_Cursor.x = 0f;
			m_Cursor.y += m_RowHeight;
			m_RowHeight = 0f;
		}
		if( m_Cursor.y > 0f && m_Cursor.y + height > m_TextAreaSizeY )
		{
			Debug.LogWarning( "SharedSystemFont3Script: no room left, starting again at the top" );
			m_Cursor = Vector2.zero;
			m_RowHeight = 0f;
		}

		Rect rect = new Rect( m_Cursor.x, m_Cursor.y, width, height );
		m_Cursor.x += width;
		m_RowHeight = Mathf.Max( m_RowHeight, height );
		return rect;
	}

	public void DestroyRect()
	{
		m_Cursor = Vector2.zero;
		m_RowHeight = 0f;
	}
}
