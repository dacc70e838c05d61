/*
 * Shows a flag sprite for a nation id. It hides itself when the NvN mode is off, when the id is 0
 * without show_nosetting, or when no texture is found. The L or S size picks the folder and the
 * 64x42 or 32x21 sprite size. LoadTexture maps the whole texture onto the sprite with a new
 * material each call.
 */
using UnityEngine;

public class NationalFlag : MonoBehaviour
{
	public enum Size
	{
		L,
		S,
	}
	
	public Size m_Size;

	public void Initialize(int id, bool show_nosetting = false)
	{
		if (!AppGlobal.IsEnableNvNMode())
		{
			gameObject.SetActive(false);
			return;
		}

		// Id 0 is shown only when show_nosetting is true. It then looks up nation 0's name like
		// any other id.
		if (id == 0 && show_nosetting == false)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		SimpleSprite simpleSprite = gameObject.GetComponent<SimpleSprite>();

		Vector2 size = getSize();
		simpleSprite.SetSize(size.x, size.y);

		string name = AppGlobal.GetNation(id).name;
		string path = (m_Size == Size.L) ? "NationalFlag/L/" : "NationalFlag/S/";
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();

		// A missing texture hides the flag after it was just activated.
		if (!LoadTexture(path, name, simpleSprite, meshRenderer)) {
			gameObject.SetActive(false);
		}
	}

	private Vector2 getSize()
	{
		if (m_Size == Size.L)
		{
			return new Vector2(64.0f, 42.0f);
		}
		else
		{
			return new Vector2(32.0f, 21.0f);
		}
	}

	private static bool LoadTexture(string path, string name, SimpleSprite sprite, MeshRenderer meshRenderer)
	{
		meshRenderer.castShadows = false;
		meshRenderer.receiveShadows = false;

		string imagePath = path + name;
		Object read_texture = ResourceManager.Load(imagePath, typeof(Texture2D));
		
		if (read_texture == null)
		{
			return false;
		}
		
		Texture2D texture = read_texture as Texture2D;
		
		// The lower-left pixel is (0, height) and the dimensions are the full texture, so the
		// sprite shows the whole image.
		sprite.SetPixelToUV(texture.width, texture.height);
		sprite.SetLowerLeftPixel(0, texture.height);
		sprite.SetPixelDimensions(texture.width, texture.height);
		
		Material dynamicMaterial = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
		dynamicMaterial.SetTexture("_MainTex", texture);
		sprite.SetMaterial(dynamicMaterial);
		
		sprite.UpdateUVs();
		
		return true;
	}
}
