using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the SimpleSpriteSystemFont child whose texture the SystemText_Active* texts share. The
/// texture is cut into cells of RectWidth x RectHeight, one per shown text in the order the
/// texts were shown, and each text's sprite maps its own cell. Invalidate marks the texture
/// dirty; it is redrawn once, at the end of the frame.
/// </summary>
public class SystemText_ActiveManagerScript : MonoBehaviour
{
	public float m_RectWidth = 256f;
	public float m_RectHeight = 32f;

	List<SystemText_ActiveScript> m_TextList = new List<SystemText_ActiveScript>();
	bool m_Invalid = false;

	// 1テキスト分の領域サイズ.
	public float RectWidth { get { return m_RectWidth; } }
	public float RectHeight { get { return m_RectHeight; } }

	/// <summary>
	/// Asks for a redraw; several calls in one frame draw once.
	/// </summary>
	public void Invalidate()
	{
		m_Invalid = true;
	}

	public void AddText( SystemText_ActiveScript text )
	{
		if( !m_TextList.Contains( text ) )
		{
			m_TextList.Add( text );
		}
		Invalidate();
	}

	public void RemoveText( SystemText_ActiveScript text )
	{
		if( m_TextList.Remove( text ) )
		{
			Invalidate();
		}
	}

	void LateUpdate()
	{
		if( m_Invalid )
		{
			Redraw();
		}
	}

	/// <summary>
	/// Draws every shown text into its cell. Texts past the last cell keep their text but get no
	/// cell until earlier ones are hidden.
	/// </summary>
	public void Redraw()
	{
		m_Invalid = false;

		SimpleSpriteSystemFont font = GetComponentInChildren<SimpleSpriteSystemFont>();
		// テクスチャを持てない（スプライト、レンダラーの無い）場合は保持のみ.
		if( font == null || font.GetComponent<SimpleSprite>() == null || font.GetComponent<MeshRenderer>() == null )
		{
			return;
		}

		if( font.TextArea == null )
		{
			font.InitializeTextSettings();
		}

		Vector2 area = font.m_TextAreaSize;
		int cols = Mathf.Max( 1, (int)(area.x / m_RectWidth) );
		int rows = Mathf.Max( 1, (int)(area.y / m_RectHeight) );
		MeshRenderer fontRenderer = font.GetComponent<MeshRenderer>();

		font.BeginDraw();

		int index = 0;
		for( int i = 0; i < m_TextList.Count; i++ )
		{
			var text = m_TextList[i];
			if( text == null || !text.isActiveAndEnabled )
			{
				continue;
			}
			if( index >= cols * rows )
			{
				break;
			}

			Rect cell = new Rect( (index % cols) * m_RectWidth, (index / cols) * m_RectHeight, m_RectWidth, m_RectHeight );
			text.DrawText( font, cell );
			text.MapCell( cell, area, fontRenderer );
			index++;
		}

		font.EndDraw();
	}
}
