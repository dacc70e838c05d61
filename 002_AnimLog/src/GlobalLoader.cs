using UnityEngine;

/// <summary>
/// Finds the global script object: the root that bootstrap creates for the singletons kept across
/// scenes (the one carrying KeepGlobalObject).
/// </summary>
public class GlobalLoader
{
	/// <summary>
	/// The global script object, or null before bootstrap has made it.
	/// </summary>
	public static GameObject GetGlobalScript()
	{
		KeepGlobalObject keep = Object.FindObjectOfType(typeof(KeepGlobalObject)) as KeepGlobalObject;
		return (keep != null) ? keep.gameObject : null;
	}
}
