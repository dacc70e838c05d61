/*
 * Puts text on a GameObject through the shared system-font texture. If the object's
 * UnitEditTextWriterContentHolderScript already holds content, only its text changes. Otherwise a
 * child sprite mapped to the font's rect is created, the text is added to the TextWriterScript,
 * and the returned content is stored in the holder if there is one.
 */
using UnityEngine;

public class UnitEditCreateSystemFont
{
	public static void Create(string name, string text, FontRenderTexture.EAlign align, GameObject gameObject, SharedSystemFont2Script sharedSystemFont, TextWriterScript textWriter)
	{
		var holder = gameObject.GetComponent<UnitEditTextWriterContentHolderScript>();
		if (holder != null && holder.Content != null)
		{
			holder.Content.text = text;
		}
		else
		{
			var rect = sharedSystemFont.GetRect();
			create(name, rect, gameObject, sharedSystemFont);

			var content = textWriter.Add(sharedSystemFont, rect, text, align);
			// Without a holder nothing is kept, so every call adds another child sprite and
			// another writer entry.
			if (holder != null)
			{
				holder.Content = content;
			}
		}
	}

	private static void create(string name, Rect rect, GameObject gameObject, SharedSystemFont2Script sharedSystemFont)
	{
		var obj = new GameObject(name);
		obj.layer = gameObject.layer;
		obj.transform.parent = gameObject.transform;
		obj.transform.position = gameObject.transform.position;
		// Starts at the parent's position, then moves 0.1 along its own negative z axis.
		obj.transform.Translate(0.0f, 0.0f, -0.1f);

		var simpleSprite = obj.AddComponent<SimpleSprite>();
		sharedSystemFont.SetSpriteSizeUVs(simpleSprite, rect.x, rect.y, rect.width, rect.height);
		sharedSystemFont.SetMaterial(simpleSprite);
	}
}
