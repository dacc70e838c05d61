// Part of the player: what a scene file sets on a camera that no script sets.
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
}
