using UnityEngine;

/// <summary>
/// The "Card Texture Database" object that loads the card textures. Its updates are switched off
/// while a card list scrolls (UnitEditScrollListScript) and back on when it stops.
/// </summary>
public class CardTextureDatabaseScript : MonoBehaviour
{
	private bool m_IsUpdate = true;

	/// <summary>
	/// true lets the database go on updating textures; false holds it.
	/// </summary>
	public void SetUpdateMode(bool isUpdate)
	{
		m_IsUpdate = isUpdate;
	}
}
