using UnityEngine;

/// <summary>
/// Writes one line of a mail screen (an address, a subject) through the screen's shared system
/// font: a rect of the font's texture is reserved, the text is queued on the text writer, and the
/// object's sprite is made to show that rect.
/// </summary>
public class MailCreateSystemFontObject
{
	/// <summary>
	/// The text is drawn when the writer next writes its queue (WriteText). The content is kept on
	/// the object (MailTextWriterContentHolderScript), so setting the object up again takes its
	/// earlier text off the queue first. getSprite picks the sprite of the object that shows the
	/// text.
	/// </summary>
	public static void Setup(GameObject gameObject, float width, float height, string text, Color color,
		FontRenderTexture.EAlign align, SharedSystemFont3Script sharedSystemFont, TextWriterScript textWriter,
		System.Func<GameObject, SpriteRoot> getSprite) {

		MailTextWriterContentHolderScript holder = gameObject.GetComponent<MailTextWriterContentHolderScript>();
		if(holder == null) {
			holder = gameObject.AddComponent<MailTextWriterContentHolderScript>();
		}
		if(holder.Content != null) {
			textWriter.Remove(holder.Content);
		}

		Rect rect = sharedSystemFont.CreateRect(width, height);
		holder.Content = textWriter.Add(sharedSystemFont, rect, text, color, align);

		// The sprite shows only the reserved rect of the shared texture.
		SpriteRoot sprite = getSprite(gameObject);
		sharedSystemFont.SetSpriteSizeUVs(sprite, rect.x, rect.y, rect.width, rect.height);
		sharedSystemFont.SetMaterial(sprite);
	}
}
