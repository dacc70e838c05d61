/*
 * Draws a block of text into an off-screen font texture and shows that texture on this object as a
 * list item sized to the text. Awake creates the font child and hides the child's own renderer.
 * Setup then draws the text, measures it, sizes the UIListItem to match, and points this object's
 * material and UVs at the drawn region. Setup uses m_SystemFont, so Awake must have run first.
 */
using UnityEngine;

public class CommanderCardCommandContentWindowListItemScript : MonoBehaviour
{
    //=============================================================================
    // public Exported
    //=============================================================================

	public GameObject	m_SystemFontPrefab;

	private SimpleSpriteSystemFont	m_SystemFont;

    //=============================================================================
    // private (non-static) methods.
    //=============================================================================

	void Awake()
	{
		// UIListItem is added when the prefab lacks one, so the GetComponent call in Setup always
		// finds one.
		UIListItem uiListItem = GetComponent<UIListItem>();
		if( uiListItem == null )
		{
			uiListItem = this.gameObject.AddComponent<UIListItem>();
		}
		
		if( m_SystemFont == null )
		{
			GameObject go = Instantiate( m_SystemFontPrefab ) as GameObject;
			go.transform.parent = this.transform;
			go.transform.position = this.transform.position;
			
			m_SystemFont = go.GetComponent<SimpleSpriteSystemFont>();
			
			m_SystemFont.m_TextAreaSize.x = 512;
			m_SystemFont.m_TextAreaSize.y = 512;
			
			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			mr.enabled = false;		
		}
	}
	
	public void Setup( string text, float x )
	{
		m_SystemFont.m_WrappingWidth = x;

		m_SystemFont.InitializeTextSettings();
		{
			m_SystemFont.BeginDraw();	
			m_SystemFont.AddText( Vector2.zero, text, new Color32( 255, 255, 255, 255 ), FontRenderTexture.EAlign.ALIGN_LEFT_TOP );	
			m_SystemFont.EndDraw();
		}

		float width;
		float height;
		
		m_SystemFont.GetStringSize( text, out width, out height );

		Texture targetTexture = m_SystemFont.TextArea.texture;
		
		UIListItem listItem = GetComponent<UIListItem>();
		listItem.SetSize( width, height );
		
		// UVs are fractions of the font texture. Text measuring 256 by 128 on a 512 by 512 texture
		// gives 0.5 by 0.25, and the rect (0, 0.75, 0.5, 0.25) selects the top-left corner, where
		// ALIGN_LEFT_TOP at Vector2.zero placed the text.
		float uvWidth = width / targetTexture.width;
		float uvHeight = height / targetTexture.height;
		
		listItem.SetUVs( new Rect( 0f, 1f - uvHeight, uvWidth, uvHeight ) );

		MeshRenderer mr = GetComponent<MeshRenderer>();
		mr.material.mainTexture = targetTexture;
		mr.material.shader = Shader.Find( "Sprite/Vertex Colored, Fast" );
	}

}
