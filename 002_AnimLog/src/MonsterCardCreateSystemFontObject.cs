/*
 * Two steps tie a text to a GameObject through a shared font texture: PrepareTextWriter reserves a
 * rect in that texture and queues a writer content for it, and SetupGameObject later makes a
 * sprite show that rect and keeps the content on a holder component.
 */
using UnityEngine;

public class MonsterCardCreateSystemFontObject
{
	public MonsterCardCreateSystemFontObject()
	{
	}

	public static void PrepareTextWriter(out Rect rect, out TextWriterScript.Content content, float width, float height, string text, float size, FontRenderTexture.EAlign align, SharedSystemFont3Script sharedSystemFont, TextWriterScript textWriter)
	{
		rect = sharedSystemFont.CreateRect(width, height);
		content = textWriter.Add(sharedSystemFont, rect, text, size, align, null);
	}

	public static void SetupGameObject(GameObject gameObject, Rect rect, TextWriterScript.Content content, SharedSystemFont3Script sharedSystemFont)
	{
		// Components already on the object are reused, so calling this again on the same object
		// repoints it instead of adding duplicates.
		MonsterCardTextWriterContentHolderScript a = gameObject.GetComponent<MonsterCardTextWriterContentHolderScript>();
		if (a == null) 
		{
			a = gameObject.AddComponent<MonsterCardTextWriterContentHolderScript>();
		}
		a.Content = content;
		SimpleSprite b = gameObject.GetComponent<SimpleSprite>();
		if (b == null) 
		{
			b = gameObject.AddComponent<SimpleSprite>();
		}
		sharedSystemFont.SetSpriteSizeUVs(b, rect.x, rect.y, rect.width, rect.height);
		sharedSystemFont.SetMaterial(b);
	}
}
