using UnityEngine;
using System.Collections;

/// <summary>
/// Asset loading for the action game's test start (ActStgTest): loads the asset list and the
/// bundles through ResourceManager and then reports done through IsEnd, without going on to the
/// title as the normal loading does.
/// </summary>
public class HackLoadAssetSequence : MonoBehaviour
{
	private	bool	m_end = false;

	private IEnumerator Start()
	{
		yield return ResourceManager.LoadVersionXML(false);
		if (ResourceManager.GetLastErrorMessage() == null) {
			yield return ResourceManager.LoadAssets();
		}
		if (ResourceManager.GetLastErrorMessage() != null) {
			Debug.LogError("LoadAsset: " + ResourceManager.GetLastErrorMessage());
			yield break;
		}
		m_end = true;
	}

	public bool IsEnd()
	{
		return m_end;
	}
}
