/*
 * Loads an atlas texture from the SpriteAtlases resource folder into a material's _MainTex slot
 * and, when alpha is wanted, loads a texture with the same name plus "_a" into its _A slot; Clear
 * empties the same slots. As a component it does this once in Awake and then removes itself.
 */
using UnityEngine;

[ RequireComponent( typeof(SpriteRoot) ) ]
public class SpriteAtlasLoader : MonoBehaviour
{
	public Material m_Material;

	public static readonly string c_Directory = "SpriteAtlases/";
	public static readonly string c_DirectoryPath = "Resources/SpriteAtlases";
	
	public string m_SpecifyTextureName;	
	public bool m_HasAlpha = true;
	
	public static void Load( Material material , bool hasAlpha )
	{
		Load( material, material.name , hasAlpha );
	}

	public static void Load( Material material , string TextureName , bool hasAlpha )
	{
		Object textureObject = ResourceManager.Load( c_Directory + TextureName, typeof(Texture2D) );
		Texture2D texture = textureObject as Texture2D;
		// A texture that fails to load leaves the material's current texture in place.
		if( texture != null )
		{
			material.SetTexture( "_MainTex" , texture );
		}
		
		if( hasAlpha )
		{
			Object alphaObject = ResourceManager.Load( c_Directory + TextureName + "_a" , typeof(Texture2D) );
			Texture2D alpha    = alphaObject as Texture2D;
			if( alpha != null )
			{
				material.SetTexture( "_A" , alpha );
			}
		}
	}
	
	public static void Clear( Material material,bool hasAlpha )
	{
		material.SetTexture( "_MainTex" , null );
		
		if( hasAlpha )
		{
			material.SetTexture( "_A", null );
		}
	}
	
	void Awake( )
	{
		// An empty m_SpecifyTextureName falls back to the material's own name.
		string textureName = m_SpecifyTextureName.Length != 0 ? m_SpecifyTextureName : m_Material.name;
		Load(m_Material, textureName, m_HasAlpha);
		// Removes this loader component after loading; only the material change remains.
		Destroy( this );
	}
}
