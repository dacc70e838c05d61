/*
 * In Start, loads the texture at m_TexturePathName through ResourceManager and hands it to the
 * sibling SimpleSprite; if either one is missing, the sprite is left unchanged.
 */
using UnityEngine;

/// <summary>
/// SpriteにUnity用のTexture2Dを使用するとイマイチ使い勝手が良くないので必要に応じて読み込み用
/// </summary>
[RequireComponent( typeof( SimpleSprite ) )]
public class SpriteLoadScript : MonoBehaviour {

	public string m_TexturePathName;

	/// <summary>
	/// 簡易Textureロード
	/// </summary>
	private void Start()
	{
		SimpleSprite simpleSprite = GetComponent<SimpleSprite>();
		if( simpleSprite != null )
		{
			Texture2D originalTexture = ResourceManager.Load( m_TexturePathName ) as Texture2D;
			if( originalTexture != null )
			{
				simpleSprite.SetTexture( originalTexture );
			}
		}
	}
}
