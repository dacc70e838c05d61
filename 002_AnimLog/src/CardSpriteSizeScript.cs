using UnityEngine;

/// <summary>
/// Size of the card sprite under a card button, which the button takes as its own size.
/// </summary>
public class CardSpriteSizeScript : MonoBehaviour
{
	public float m_Width;
	public float m_Height;

	public float Width
	{
		get { return m_Width; }
	}

	public float Height
	{
		get { return m_Height; }
	}
}
