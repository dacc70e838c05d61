/*
 * Draws one block of wrapped text into an offscreen system-font texture and shows the used part of
 * it on this list item's own mesh. Awake creates the font child with its renderer hidden, and
 * Setup must come after Awake to draw, measure and map the text.
 */
using UnityEngine;
using System;

public class MonsterCardSkillContentWindowListItemScript : MonoBehaviour
{
	public GameObject m_SystemFontPrefab;
	private SimpleSpriteSystemFont m_SystemFont;

	private void Awake()
	{
		UIListItem uiListItem = base.GetComponent<UIListItem>();
		if (uiListItem == null) 
		{
			uiListItem = gameObject.AddComponent<UIListItem>();
		}

		if (this.m_SystemFont == null) 
		{
			GameObject systemFontObject = UnityEngine.Object.Instantiate(this.m_SystemFontPrefab) as GameObject;
			systemFontObject.transform.parent = base.transform;
			systemFontObject.transform.position = base.transform.position;

			this.m_SystemFont = systemFontObject.GetComponent<SimpleSpriteSystemFont>();
			this.m_SystemFont.m_TextAreaSize.x = 512.0f;
			this.m_SystemFont.m_TextAreaSize.y = 512.0f;
			MeshRenderer meshRenderer = systemFontObject.GetComponent<MeshRenderer>();
			meshRenderer.enabled = false;
		}
	}

	public void Setup(string text, float x)
	{
		this.m_SystemFont.m_WrappingWidth = x;
		this.m_SystemFont.InitializeTextSettings();
		this.m_SystemFont.BeginDraw();
		this.m_SystemFont.AddText(new Vector2(0.0f, 0.0f), text, new Color32(255, 255, 255, 255), FontRenderTexture.EAlign.ALIGN_LEFT_TOP);
		this.m_SystemFont.EndDraw();

		float width;
		float height;
		this.m_SystemFont.GetStringSize(text, out width, out height);
		// Wrapping keeps lines within x, and the measured width is clamped so the item is never
		// wider than x.
		if (width > x)
		{
			width = x;
		}
		Texture texture = this.m_SystemFont.TextArea.texture;
		UIListItem uiListItem = base.GetComponent<UIListItem>();
		uiListItem.SetSize(width, height);
		float uv_x = width / (float)texture.width;
		float uv_y = height / (float)texture.height;
		// Text is drawn from the top-left and UVs start at the bottom, so the rect takes the top
		// strip: 300×128 in a 512×512 texture gives (0, 0.75, 0.586, 0.25).
		uiListItem.SetUVs(new Rect(0.0f, 1.0f - uv_y, uv_x, uv_y));
		MeshRenderer meshRenderer = base.GetComponent<MeshRenderer>();
		meshRenderer.material.mainTexture = texture;
		meshRenderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
	}
}
