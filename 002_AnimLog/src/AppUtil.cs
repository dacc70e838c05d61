/*
 * Sets a GameObject and every descendant, depth first, active or inactive.
 */
using UnityEngine;

public class AppUtil
{
	#region PUBLIC METHOD
	public static void ForceSetActiveRecursively(GameObject obj, bool f)
	{
		obj.SetActive(f);

		foreach(Transform CHILD in obj.transform){
			ForceSetActiveRecursively(CHILD.gameObject,f);
		}
	}
	#endregion
}
