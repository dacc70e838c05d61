using UnityEngine;

/// <summary>
/// Several SpriteTexts below this object that show one text together (for example a text and its
/// shadow): setting Text writes it into all of them.
/// </summary>
public class CommonTextGroup : MonoBehaviour
{
	public string m_Text = string.Empty;

	public string Text
	{
		get { return m_Text; }
		set
		{
			m_Text = value != null ? value : string.Empty;
			foreach( SpriteText spriteText in GetComponentsInChildren<SpriteText>( true ) )
			{
				spriteText.Text = m_Text;
			}
		}
	}
}
