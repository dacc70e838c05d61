// Stand-in for the EZ GUI toolkit: TextureAnim, a named animation (state) of a packed sprite.
using UnityEngine;

public class TextureAnim
{
	public string name = string.Empty;
}
