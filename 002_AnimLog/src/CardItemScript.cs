using UnityEngine;

/// <summary>
/// The picture of an action-game item: SetTexture puts the item's texture
/// (Cards/Item/Textures/i{item_id}) on this object's renderer.
/// </summary>
public class CardItemScript : MonoBehaviour
{
	public void SetTexture( int item_id )
	{
		MeshRenderer rend = GetComponent< MeshRenderer >();
		if( rend == null )
		{
			return;
		}
		Texture2D tex = ResourceManager.Load( string.Format( "Cards/Item/Textures/i{0}", item_id ), typeof( Texture2D ) ) as Texture2D;
		rend.material.mainTexture = tex;
	}
}
