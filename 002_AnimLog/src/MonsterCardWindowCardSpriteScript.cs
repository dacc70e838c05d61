/*
 * Loads a monster card's main texture by id, using a fallback card when none loads, picks a large
 * or small alpha texture from the sprite's width, and binds both textures to a new material on
 * this object's renderer.
 */
using UnityEngine;
using System;

public class MonsterCardWindowCardSpriteScript : MonoBehaviour
{
	public Texture2D Texture
	{
		get;
		private set;
	}

	public Texture2D ATexture
	{
		get;
		private set;
	}
	
	string PathFromID(int tex_id)
	{
		// Ids below 100 give an empty path. Otherwise the first three digits pick the folder, with
		// 100 to 108 kept as they are and others mapped to xxx, so 1050123 becomes
		// Cards/L/m105/m1050123.
		if(tex_id < 100)
		{
			return string.Empty;
		}
		string set_id = tex_id.ToString().Substring(0, 3);
		switch(set_id)
		{
		case "100":
		case "101":
		case "102":
		case "103":
		case "104":
		case "105":
		case "106":
		case "107":
		case "108":
			break;
		default:
			set_id = "xxx";
			break;
		}
		
		return string.Format("Cards/L/m{0}/m{1}", set_id, tex_id);
	}
	
	public void Initialize(int number)
	{
		string path;
		path = PathFromID(number);
		UnityEngine.Object obj = ResourceManager.Load(path, typeof(Texture2D));
		if(obj == null)
		{
			obj = ResourceManager.Load(PathFromID(10000500), typeof(Texture2D));
		}
		
		Texture = obj as Texture2D;

		SimpleSprite simpleSprite = base.GetComponent<SimpleSprite>();
		if (simpleSprite.width >= 960f)
		{
			ATexture = ResourceManager.Load("Cards/L/mxxx/l00000000_a", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
		}
		else
		{
			ATexture = ResourceManager.Load("Cards/L/mxxx/s00000000_a", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
		}
		
		initializeCore();
	}
	
	/// <summary>
	/// Only the main texture changes; ATexture keeps its previous value.
	/// </summary>
	public void Initialize(Texture2D texture)
	{
		Texture = texture;
		
		initializeCore();
	}
	
	private void initializeCore()
	{
		SimpleSprite simpleSprite = base.GetComponent<SimpleSprite>();
		simpleSprite.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
		Shader shader = Shader.Find("Lormenia/Constant color and alpha");
		MeshRenderer meshRenderer = base.GetComponent<MeshRenderer>();
		// Each call makes a new material.
		meshRenderer.material = new Material(shader);
		meshRenderer.material.SetTexture("_MainTex", Texture);
		meshRenderer.material.SetTexture("_A", ATexture);
	}
}
