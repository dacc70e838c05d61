using UnityEngine;

/// <summary>
/// A SystemText_ActiveScript laid out by a SpriteText anchor (m_TextSprite), as the window texts
/// of SysFontAnchor are: the anchor's colour, character size and anchor point give the text's
/// colour, size and alignment, and the anchor's own mesh is hidden. Without an anchor the
/// m_Color, m_FontSize and m_Align fields are used.
/// </summary>
public class SystemText_Active2Script : SystemText_ActiveScript
{
	public SpriteText m_TextSprite;

	protected override void Start()
	{
		if( m_TextSprite != null )
		{
			// 位置合わせ用なので非表示にする.
			SysFontAnchor.MeshEnable( m_TextSprite.gameObject, false );
		}
		base.Start();
	}

	public override Color GetColor()
	{
		if( m_TextSprite != null )
		{
			return m_TextSprite.Color;
		}
		return base.GetColor();
	}

	public override float GetFontSize()
	{
		if( m_TextSprite != null )
		{
			return m_TextSprite.characterSize;
		}
		return base.GetFontSize();
	}

	public override FontRenderTexture.EAlign GetAlign()
	{
		if( m_TextSprite == null )
		{
			return base.GetAlign();
		}

		switch( m_TextSprite.anchor )
		{
		case SpriteText.Anchor_Pos.Upper_Left:		return FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
		case SpriteText.Anchor_Pos.Upper_Center:	return FontRenderTexture.EAlign.ALIGN_CENTER_TOP;
		case SpriteText.Anchor_Pos.Upper_Right:		return FontRenderTexture.EAlign.ALIGN_RIGHT_TOP;
		case SpriteText.Anchor_Pos.Middle_Left:		return FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE;
		case SpriteText.Anchor_Pos.Middle_Center:	return FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
		case SpriteText.Anchor_Pos.Middle_Right:	return FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE;
		case SpriteText.Anchor_Pos.Lower_Left:		return FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM;
		case SpriteText.Anchor_Pos.Lower_Center:	return FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM;
		case SpriteText.Anchor_Pos.Lower_Right:		return FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM;
		}
		// SysFontAnchor と同じく、該当なしは左上.
		return FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
	}
}
