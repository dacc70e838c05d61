/*
 * When woken, flags the SpriteText on the same object as a clone.
 */
using UnityEngine;

/// <summary>
/// レイヤー階層が移動してしまいクローンしていないかどうか分からない問題の対策
/// </summary>
public class SpriteTextCloneScript : MonoBehaviour {

    void Awake()
    {
        SpriteText spriteText = GetComponent<SpriteText>();
        spriteText.isClone = true;
    }
}
