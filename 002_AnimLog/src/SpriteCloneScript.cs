/*
 * When woken, flags the SpriteRoot on the same object as a clone.
 */
using UnityEngine;

/// <summary>
/// レイヤー階層が移動してしまいクローンしていないかどうか分からない問題の対策
/// </summary>
public class SpriteCloneScript : MonoBehaviour {

	void Awake()
	{
		SpriteRoot sprite = GetComponent<SpriteRoot>();
		sprite.isClone = true;
	}
}
