/*
 * Loads one small battle texture per monster for followers to share, taking the id from the
 * monster database when it is negative and falling back to a default texture.
 */
using UnityEngine;
using System;

public class AnimLogFollowerTexture
{
	public UnityEngine.Object m_TextureResource;

	public void Init( int mid , int tex_id)
	{
		// Once a texture is loaded, later calls keep it, even when they pass other ids.
		if( m_TextureResource != null )
		{
			return;
		}
		if( tex_id < 0 )
		{
			MonsterDataBase.Monster mst = AppGlobal.GetMonster( mid );
			tex_id = mst.t_id;
		}

		// 子分はすごい小さいので、専用テクスチャを使用する
		string tex_name = string.Format( "Cards/AnimationLog/Textures/btl_{0}_s", tex_id );
		m_TextureResource = ResourceManager.Load( tex_name, typeof(Texture2D) );
		if( m_TextureResource == null )
		{
			// ロードできなかったので、見つからないテクスチャにする
			m_TextureResource = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_10000100_s", typeof(Texture2D) );
		}
	}
}
