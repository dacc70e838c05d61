/*
 * Defines a sprite mesh that links back to its SpriteRoot, exposes geometry, texture and material,
 * and updates vertices, UVs, colors and visibility.
 */
using UnityEngine;


// abstract definition of a mesh
public interface ISpriteMesh
{
	SpriteRoot sprite{get;set;}
	Texture texture{get;}
	Material material{get;}
	Vector3[] vertices{get;}
	Vector2[] uvs{get;}
	Vector2[] uvs2{get;}
	bool UseUV2{get;set;}
	void Init();
	void UpdateVerts();
	void UpdateUVs();
	void UpdateColors(Color color);
	void Hide( bool tf );
	bool IsHidden();
}
