using UnityEngine;

public interface ISpritePackable
{
	GameObject gameObject{get;}
	TextureAnim[] States{get;set;}
	SpriteRoot.ANCHOR_METHOD Anchor{get;}
	Color Color{get;set;}
	/// <summary>
	/// Only read by the editor's auto animate button.
	/// </summary>
	bool SupportsArbitraryAnimations{get;} // can play non-state based animations? (used solely for the auto-animate button)
}
