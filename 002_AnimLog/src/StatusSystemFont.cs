using UnityEngine;

/// <summary>
/// One text of a status window drawn into the window's system-font sprite: DrawText puts Text at
/// this object's place, counted from the centre point it is given (y downwards), in m_Color.
/// </summary>
public class StatusSystemFont : MonoBehaviour
{
	public string m_Text = string.Empty;
	public Color m_Color = Color.white;

	public string Text
	{
		get { return m_Text; }
		set { m_Text = value; }
	}

	/// <summary>
	/// Must sit between the sprite's BeginDraw and EndDraw.
	/// </summary>
	public void DrawText( SimpleSpriteSystemFont sf, Vector2 vCenter )
	{
		Vector2 pos = new Vector2( vCenter.x + transform.position.x, vCenter.y - transform.position.y );
		sf.AddText( pos, m_Text, m_Color );
	}
}
