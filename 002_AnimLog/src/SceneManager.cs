using UnityEngine;

/// <summary>
/// The game's own scene changer: every scene load goes through here so that QuitManager can keep
/// the history the back key walks.
/// </summary>
public static class SceneManager
{
	// The blank scene SceneTransitionScript passes through on low-memory devices; it is never
	// recorded as a place to go back to.
	private const string TRANSITION_SCENE = "SceneTransition";

	private const string SCENE_ROOT_NAME = "SceneRoot";

	// The object that holds what is added to the current scene at run time; it is not kept on load,
	// so it goes away with its scene.
	private static GameObject s_SceneRoot = null;

	/// <summary>
	/// Loads a scene (at the next frame) and records the scene being left in QuitManager's history.
	/// </summary>
	public static void LoadLevel(string levelName)
	{
		string nowScene = GetCurrentSceneName();
		if (QuitManager.IsExist() && !string.IsNullOrEmpty(nowScene) && nowScene != TRANSITION_SCENE)
		{
			QuitManager.ChangeScene(nowScene);
		}
		Application.LoadLevel(levelName);
	}

	/// <summary>
	/// Loads a scene taken from the history by the back key: nothing is recorded, since QuitManager
	/// has already popped it.
	/// </summary>
	public static void LoadLevelBack(string levelName)
	{
		Application.LoadLevel(levelName);
	}

	public static string GetCurrentSceneName()
	{
		return Application.loadedLevelName;
	}

	/// <summary>True from a load request until the scene is loaded.</summary>
	public static bool IsLoading()
	{
		return Application.isLoadingLevel;
	}

	/// <summary>
	/// Puts an object made at run time under the current scene's root, so it belongs to the scene
	/// and is released with it. The root sits at the origin, so the object's position is unchanged.
	/// </summary>
	public static void AppendSceneRoot(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		if (s_SceneRoot == null)
		{
			s_SceneRoot = new GameObject(SCENE_ROOT_NAME);
		}
		obj.transform.parent = s_SceneRoot.transform;
	}
}
