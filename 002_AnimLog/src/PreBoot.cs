/*
 * Loads the scene named bootstrap as soon as this object starts.
 */
using UnityEngine;

public class PreBoot : MonoBehaviour {
	private void Start () {
		Application.LoadLevel("bootstrap");
	}
}
