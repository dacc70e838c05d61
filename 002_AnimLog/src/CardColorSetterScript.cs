using UnityEngine;

/// <summary>
/// Greys a card out: in colour mode every sprite and text of the card below this object is
/// drawn grey, otherwise white.
/// </summary>
public class CardColorSetterScript : MonoBehaviour
{
	public void SetColorMode(bool colorMode)
	{
		Color color = colorMode ? Color.gray : Color.white;
		foreach (SpriteRoot sprite in GetComponentsInChildren<SpriteRoot>(true))
		{
			sprite.SetColor(color);
		}
		foreach (SpriteText text in GetComponentsInChildren<SpriteText>(true))
		{
			text.SetColor(color);
		}
	}
}
