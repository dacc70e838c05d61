/*
 * Shared scene change: NextScene starts a coroutine that prefetches network data for the target
 * scene, locks UI input if a UI manager exists, fades to black over 0.2 seconds, then loads the
 * scene.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceSceneBaseScript : MonoBehaviour {
    protected virtual IEnumerator WaitFadeOut(string next_scene) {
        CNetworkPrefetch.instance.Prefetch(next_scene);
        if (UIManager.instance)
        {
            UIManager.instance.LockInput();
        }
        FadeManager.BlackOut(0.2f);
        yield return (new WaitForSeconds(0.2f));
        SceneTransitionScript.LoadLevel(next_scene);
    }
    protected virtual void	NextScene(string next_scene) {
		StartCoroutine(WaitFadeOut(next_scene));
	}
}
