using UnityEngine;

/// <summary>
/// The small icon of an action-game item in a list row: SetData puts the item's icon texture
/// (Cards/Item/Textures/i{item_id}_s) on this object's renderer.
/// </summary>
public class StatusIconScript : MonoBehaviour
{
	public void SetData( int item_id )
	{
		MeshRenderer rend = GetComponent< MeshRenderer >();
		if( rend == null )
		{
			return;
		}
		Texture2D tex = ResourceManager.Load( string.Format( "Cards/Item/Textures/i{0}_s", item_id ), typeof( Texture2D ) ) as Texture2D;
		rend.material.mainTexture = tex;
	}
}
