/*
 * Formats battle messages as indented lines in a report text area. Paragraph resets the indent and
 * Indent deepens it by one, and PushMessage prefixes two spaces per level. The colour taken from a
 * message at indent zero is kept for every indented line after it, until the next paragraph-level
 * message.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogSubtitlesScript : MonoBehaviour
{
	public ReportTextAreaSystemScript m_TextArea;

	protected int m_IndentNum;

	protected Color m_ParagraphColor;

	public void Paragraph()
	{
		this.m_IndentNum = 0;
	}

	public void Indent()
	{
		this.m_IndentNum++;
	}

	public void PushMessage(AnimLog.Script.Message message)
	{
		string text = string.Empty;
		for (int i = 0; i < this.m_IndentNum; i++)
		{
			text += "  ";
		}
		if (this.m_IndentNum == 0)
		{
			this.m_ParagraphColor = message.m_Color;
		}
		// The column count follows the strings filled in: three columns when m_String3 is
		// non-empty, two when only m_String2 is, otherwise one plain line. Both strings must be
		// non-null, since their Length is read.
		if (message.m_String3.Length > 0)
		{
			this.m_TextArea.AddLine(2, new string[]
			{
				text + message.m_String,
				message.m_String2,
				message.m_String3
			}, this.m_ParagraphColor, 0.5f);
		}
		else if (message.m_String2.Length > 0)
		{
			this.m_TextArea.AddLine(1, new string[]
			{
				text + message.m_String,
				message.m_String2
			}, this.m_ParagraphColor, 0.5f);
		}
		else
		{
			this.m_TextArea.AddLine(text + message.m_String, this.m_ParagraphColor, 0.5f);
		}
	}

	public void Space()
	{
		this.m_TextArea.AddSpace(-1f);
	}

	public void Clear()
	{
		this.m_TextArea.Clear();
	}
}
