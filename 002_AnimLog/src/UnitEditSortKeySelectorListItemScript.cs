/*
 * A sort selector row: it keeps the value it stands for and shows its label, whose colour the
 * selector sets.
 */
using UnityEngine;

public class UnitEditSortKeySelectorListItemScript : MonoBehaviour
{
	public SpriteText m_Text;
	
	public int Value { get; private set; }
	
	public void Initialize(int value, string text)
	{
		Value = value;
		m_Text.Text = text;
	}
	
	public void SetTextColor(Color color)
	{
		m_Text.Color = color;
	}
}
