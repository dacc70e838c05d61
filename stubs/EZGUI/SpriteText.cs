// Stand-in for the EZ GUI toolkit: SpriteText, a text label drawn with a bitmap font (text, colour, anchor, shown/hidden).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public enum Anchor_Pos
	{
		Upper_Left,
		Upper_Center,
		Upper_Right,
		Middle_Left,
		Middle_Center,
		Middle_Right,
		Lower_Left,
		Lower_Center,
		Lower_Right
	}

	public string text = string.Empty;
	public Color color = Color.white;
	public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
	public float characterSize = 1f;
	// Distance between two lines, as a multiple of the character size.
	public float lineSpacing = 1.1f;
	// Marks a copy made at run time; a clone does not share its mesh with the original.
	public bool isClone;

	protected TextAsset m_font;
	protected Material m_fontMaterial;
	protected bool m_hidden;

	public string Text
	{
		get { return text; }
		set { text = value ?? string.Empty; }
	}

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	// The height of one line of text in world units.
	public float LineSpan
	{
		get { return characterSize * lineSpacing; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	public void SetFont(TextAsset fontDef, Material fontMaterial)
	{
		m_font = fontDef;
		m_fontMaterial = fontMaterial;
	}

	// The number of lines the text shows: one more than its line breaks, none when it is empty.
	public int GetDisplayLineCount()
	{
		if (string.IsNullOrEmpty(text))
			return 0;
		return text.Split('\n').Length;
	}

	public void Hide(bool tf)
	{
		m_hidden = tf;
		Renderer r = GetComponent<Renderer>();
		if (r != null)
			r.enabled = !tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}
}
