// Part of the player: what a scene file or an art asset sets on an object that no script sets.
using UnityEngine;

namespace Player
{
	/// <summary>
	/// A scene's UI camera (the toolkit's): orthographic, of the standard size, so that one world unit is a
	/// pixel of the 960 x 640 screen; it looks along +z from where it stands.
	/// </summary>
	public class UICamera : MonoBehaviour
	{
		private void Awake()
		{
			Camera camera = GetComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = AppGlobal.GetStandardOrthographicSize();
		}
	}

	/// <summary>
	/// An effect's animation (its art is not here): a clip of one second, which plays as the effect is made.
	/// </summary>
	public class EffectAnimation : MonoBehaviour
	{
		private void Awake()
		{
			Animation animation = GetComponent<Animation>();
			animation.clip = new AnimationClip { name = name, length = 1.0f };
			animation.Play();
		}
	}
}
