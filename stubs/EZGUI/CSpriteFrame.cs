// Stand-in for the EZ GUI toolkit: CSpriteFrame, one frame of a packed sprite (its UVs on the atlas).
using UnityEngine;

public class CSpriteFrame
{
	public Rect uvs = new Rect(0f, 0f, 1f, 1f);
}
