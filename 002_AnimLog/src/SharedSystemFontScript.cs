/*
 * Collects ordered text units and draws them one after another into a single font texture that
 * other meshes and sprites can share. Start, or Create, builds a hidden SimpleSpriteSystemFont
 * child sized to the text area. ChangeMaterial and ChangeSpriteSizeUVs put that child's texture on
 * other renderers. DrawText clears the texture, lets each unit draw at a running position, and
 * moves that position on by the offset the unit reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SharedSystemFontScript : MonoBehaviour
{
	public GameObject m_SystemFontPrefab;
	SimpleSpriteSystemFont m_SystemFont;
	public int m_TextAreaSizeX = 512;
	public int m_TextAreaSizeY = 512;
	List<TextDataUnit> m_TextDataUnitList = new List<TextDataUnit>();
	Vector2 m_DrawPosition = Vector2.zero;

	public void Start()
	{
		// The font is built once. After that, Create only updates the size fields, and the texture
		// keeps its first size.
		if( m_SystemFont == null)
		{
			GameObject go = GameObject.Instantiate(m_SystemFontPrefab) as GameObject;

			go.transform.parent = transform;
			go.transform.position = transform.position;
			
			m_SystemFont = go.GetComponent<SimpleSpriteSystemFont>();
			// The size must be set before InitializeTextSettings, which creates the render texture
			// at this size.
			m_SystemFont.m_TextAreaSize.x = m_TextAreaSizeX;
			m_SystemFont.m_TextAreaSize.y = m_TextAreaSizeY;
			m_SystemFont.InitializeTextSettings();
			var meshRenderer = go.GetComponent<MeshRenderer>();
			// The child's own mesh stays hidden; its texture is seen through the renderers passed
			// to ChangeMaterial.
			meshRenderer.enabled = false;

		}
	}

	public void Create( int textAreaSize )
	{
		Create( textAreaSize, textAreaSize );
	}

	public void Create( int textAreaSizeX, int textAreaSizeY )
	{
		m_TextAreaSizeX = textAreaSizeX;
		m_TextAreaSizeY = textAreaSizeY;
		Start();
	}

	public void Destroy()
	{
		m_SystemFont.DestroyTexture();
	}

	/// <summary>
	/// Puts the text texture on meshRenderer and sets the sprite shader, as ChangeMaterial(
	/// meshRenderer, true) does.
	/// </summary>
	public void ChangeMaterial( MeshRenderer meshRenderer )
	{
		ChangeMaterial( meshRenderer, true );
	}

	public void ChangeMaterial( MeshRenderer meshRenderer, bool shaderChange )
	{
		var tex = m_SystemFont.TextArea.texture;
		meshRenderer.material.mainTexture = tex;

		if(shaderChange)
		{
			// Resetだとシェーダがコロコロ変わるので変えておく.
			meshRenderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
		}
	}


	public void ChangeSpriteSizeUVs( SpriteRoot sprite, float x, float y )
	{
		var tex = m_SystemFont.TextArea.texture;
		sprite.SetSize( x, y );
		float rateX = x / tex.width;
		float rateY = y / tex.height;

		// UVs are taken from the top of the texture. With a 512x512 texture, x=256 and y=128 give
		// Rect(0, 0.75, 0.5, 0.25), the left half of the top quarter.
		sprite.SetUVs( new Rect(0, 1.0f - rateY, rateX, rateY) );
	}


	public void AddTextDataUnit( TextDataUnit unit )
	{
		bool insert = false;

		// Strict less-than keeps equal orders in the order they were added. Adding 3 to [1,3,5]
		// inserts it at index 2, after the existing 3.
		for( int i = 0; i < m_TextDataUnitList.Count; i++ )
		{
			if( unit.Order < m_TextDataUnitList[i].Order )
			{
				m_TextDataUnitList.Insert( i, unit );
				insert = true;
				break;
			}
		}

		if(!insert)
		{
			m_TextDataUnitList.Add( unit );
		}
	}

	public Vector2 DrawText()
	{
		drawTextBegin();
		
		foreach( TextDataUnit unit in m_TextDataUnitList )
		{
			drawText( unit );
		}

		drawTextEnd();

		return m_DrawPosition;
	}

	void drawTextBegin()
	{
		m_SystemFont.BeginDraw();
		m_DrawPosition = Vector2.zero;
	}

	void drawText( TextDataUnit unit )
	{
		unit.DrawTextDelegate( m_SystemFont, m_DrawPosition );
		// Each unit draws at the sum of the offsets of the units before it, so DrawText returns
		// the sum of all offsets.
		m_DrawPosition += unit.GetNextDrawPositionDelegate();
	}

	void drawTextEnd()
	{
		m_SystemFont.EndDraw();
	}


	public Vector2 CalcNextDrawPosition( int order )
	{
		Vector2 pos = Vector2.zero;

		int idx = 0;

		for (int i = 0; i < m_TextDataUnitList.Count; i++)
		{
			if( m_TextDataUnitList[i].Order == order )
			{
				idx = i;
				break;
			}
		}

		// If no unit has the order, idx stays 0 and the first unit is used. The sum includes the
		// matching unit: offsets (0,20) and (0,30) for orders 1 and 2 give (0,50) for order 2.
		for (int i = 0; i <= idx; i++ )
		{
			var unt = m_TextDataUnitList[i];
			pos += unt.GetNextDrawPositionDelegate();
		}

		return pos;
	}

	public Vector2 GetNextDrawPosition( int order )
	{
		int idx = 0;
		for (int i = 0; i < m_TextDataUnitList.Count; i++)
		{
			if( m_TextDataUnitList[i].Order == order )
			{
				idx = i;
				break;
			}
		}

		var unt = m_TextDataUnitList[idx];
		return unt.GetNextDrawPositionDelegate();
	}

	public SimpleSpriteSystemFont GetFont()
	{
		return m_SystemFont;
	}
}

public class TextDataUnit
{
	public int Order;
	public Action<SimpleSpriteSystemFont, Vector2> DrawTextDelegate;
	public Func<Vector2> GetNextDrawPositionDelegate;

    public TextDataUnit( int order, Action<SimpleSpriteSystemFont, Vector2> drawTextDelegate, Func<Vector2> getNextDrawPositionDelegate)
	{
		Order = order;
		DrawTextDelegate = drawTextDelegate;
		GetNextDrawPositionDelegate = getNextDrawPositionDelegate;
	}
}
