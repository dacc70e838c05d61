using System.Collections;
using UnityEngine;

/// <summary>
/// The root of "LoadAsset": loads the asset list and the bundles through ResourceManager, then
/// opens the title; a load error stays on this scene with the error logged.
/// </summary>
public class LoadAsset : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return ResourceManager.LoadVersionXML(false);
		if (ResourceManager.GetLastErrorMessage() == null)
		{
			yield return ResourceManager.LoadAssets();
		}
		if (ResourceManager.GetLastErrorMessage() != null)
		{
			Debug.LogError("LoadAsset: " + ResourceManager.GetLastErrorMessage());
			yield break;
		}
		SceneManager.LoadLevel("title");
	}
}
