using UnityEngine;

/// <summary>
/// Helpers for sprites whose patterns are the frames of their first animation.
/// </summary>
public static class SpriteUtility
{
	/// <summary>
	/// Shows frame pattern of the sprite's first animation and holds it there. The sprite's
	/// shown or hidden state is left as it is.
	/// </summary>
	public static void SetPattern( PackedSprite sprite, int pattern )
	{
		if( sprite == null )
		{
			return;
		}
		sprite.PlayAnim( 0, pattern );
		sprite.PauseAnim();
	}

	/// <summary>
	/// As SetPattern, and also shows the sprite again, for sprites that are hidden when they have
	/// no pattern and reused afterwards.
	/// </summary>
	public static void SetPattern2( PackedSprite sprite, int pattern )
	{
		if( sprite == null )
		{
			return;
		}
		sprite.gameObject.SetActive( true );
		sprite.Hide( false );
		SetPattern( sprite, pattern );
	}
}
