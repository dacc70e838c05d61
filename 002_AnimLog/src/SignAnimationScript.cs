using UnityEngine;

/// <summary>
/// A sign shown over the action game (floor clear, clear, game over): Play shows it and plays its
/// animation from the start.
/// </summary>
public class SignAnimationScript : MonoBehaviour
{
	public void Play()
	{
		gameObject.SetActive(true);
		Animation anim = GetComponent<Animation>();
		if (anim != null) {
			anim.Stop();
			anim.Play();
		}
	}
}
