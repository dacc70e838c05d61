/*
 * Switches scenes. On low-memory devices it passes through a "SceneTransition" scene, whose
 * component frees memory before loading the real target kept in a static field.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("")]
public class SceneTransitionScript : MonoBehaviour
{
	/// <summary>
	/// Target read by Start; it stays "bootstrap" if the transition scene starts without LoadLevel.
	/// </summary>
	private static string s_NextLevel = "bootstrap";

	public static void LoadLevel(string level)
	{
		PerformanceChecker.PrintMemoryPerformance(string.Format("B:Into blank scene:{0} ", level));
		s_NextLevel = level;

		if (ServerComWork.UserPrefs.IsLowMemory()) {
			SceneManager.LoadLevel("SceneTransition");
		} else {
			SceneManager.LoadLevel(level);
		}
		PerformanceChecker.PrintMemoryPerformance(string.Format("A:Into blank scene:{0} ", level));
	}

	IEnumerator Start()
	{
		PerformanceChecker.PrintMemoryPerformance(string.Format("B:Start LoadLevel:{0} ", s_NextLevel));
		// システム終了まで解放されないと思われるアセットを消去する
		AppGlobal.UnloadUnusedAssets();
		// After a one-frame wait it collects, runs finalizers, then collects again to free what
		// they released.
		yield return null;
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();

		SceneManager.LoadLevel(s_NextLevel);
		PerformanceChecker.PrintMemoryPerformance(string.Format("A:Start LoadLevel:{0} ", s_NextLevel));
	}
}
