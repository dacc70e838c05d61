// Stand-in for the EZ GUI toolkit: PackedSprite, a sprite from a packed atlas with named animations.
using UnityEngine;

public class PackedSprite : SpriteRoot
{
	// The animation playing (by name) and the frame shown; nothing is drawn.
	protected string m_playingAnim;
	protected int m_frame;
	protected bool m_paused;

	public void PlayAnim(string name, int frame)
	{
		m_playingAnim = name;
		m_frame = frame;
		m_paused = false;
	}

	// An animation by its index in the sprite's list.
	public void PlayAnim(int index, int frame)
	{
		PlayAnim(index.ToString(), frame);
	}

	public void PauseAnim()
	{
		m_paused = true;
	}
}
