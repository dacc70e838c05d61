// The store set-up (the billing stand-in): the root of the start-up scene "IAPSetup", which is not in the repo,
// and the store's observer object, written as short as their callers imply.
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
			var observer = new GameObject("IAPObserver");
			observer.AddComponent<IAPObserver>();
			DontDestroyOnLoad(observer);
			Debug.Log("IAPSetup: no store; purchases answer unpaid");
			SceneManager.LoadLevel("StartupCheck");
		}
	}

	/// <summary>
	/// The store's observer object ("IAPObserver"), which the device also answers the quit dialog to
	/// (NativeService.QuitApplicationDialogue): its positive button, YES, quits the application.
	/// </summary>
	public class IAPObserver : MonoBehaviour
	{
		private void QuitApplication(string button)
		{
			if (button == "YES") Application.Quit();
		}
	}
}
