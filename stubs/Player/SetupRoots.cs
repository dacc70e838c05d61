// Roots of the start-up scenes that are not in the repo, written as short as their callers imply.
using System.Collections;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The root of "IAPSetup" (AppGlobal.firstScene): the store set-up. There is no store here; the
	/// purchase flow answers unpaid. It goes on to the start-up check.
	/// </summary>
	public class IAPSetupRoot : MonoBehaviour
	{
		private void Start()
		{
			Debug.Log("IAPSetup: no store; purchases answer unpaid");
			SceneManager.LoadLevel("StartupCheck");
		}
	}

	/// <summary>
	/// The root of "LoadAsset": loads the asset list and the bundles through ResourceManager, then
	/// opens the title; a load error stays on this scene with the error logged.
	/// </summary>
	public class LoadAssetRoot : MonoBehaviour
	{
		private IEnumerator Start()
		{
			yield return ResourceManager.LoadVersionXML(false);
			if (ResourceManager.GetLastErrorMessage() == null)
				yield return ResourceManager.LoadAssets();
			if (ResourceManager.GetLastErrorMessage() != null)
			{
				Debug.LogError("LoadAsset: " + ResourceManager.GetLastErrorMessage());
				yield break;
			}
			SceneManager.LoadLevel("title");
		}
	}
}
