/*
 * Each frame, hands this object's position to BGMManager as listening point.
 */
using UnityEngine;

public class AudioListenerTracker : MonoBehaviour {
	void Update() {
		BGMManager.SetListeningPosition(this.transform.position);
	}
}
