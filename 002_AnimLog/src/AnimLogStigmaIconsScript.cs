/*
 * Spawns a row of stigma icons under this object and lays them out left to right. Init
 * instantiates the prefab a given number of times and hands each instance to AddInstance, which
 * parents it here and appends it to m_Icons. PlaceIcons then sets each icon's local x from its
 * list index, keeping y and z. RemoveInstance detaches and destroys an icon and closes the gap the
 * same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogStigmaIconsScript : MonoBehaviour
{
	private static float IconWidth = 24f;

	public GameObject m_PrefabStigma;

	private List<GameObject> m_Icons = new List<GameObject>();

	public void Clear()
	{
	}

	private void AddInstance(GameObject instance)
	{
		// A null instance is skipped, so a failed instantiate adds no gap to the row.
		if (instance == null)
		{
			return;
		}
		instance.transform.parent = base.transform;
		instance.transform.localPosition = Vector3.zero;
		this.m_Icons.Add(instance);
		this.PlaceIcons();
	}

	private void RemoveInstance(GameObject instance)
	{
		if (instance == null)
		{
			return;
		}
		instance.transform.parent = null;
		this.m_Icons.Remove(instance);
		UnityEngine.Object.Destroy(instance);
		this.PlaceIcons();
	}

	private void PlaceIcons()
	{
		for (int i = 0; i < this.m_Icons.Count; i++)
		{
			Vector3 localPosition = this.m_Icons[i].transform.localPosition;
			// Spacing is index times IconWidth, so the third icon (index 2) sits at x = 48.
			localPosition.x = (float)i * AnimLogStigmaIconsScript.IconWidth;
			this.m_Icons[i].transform.localPosition = localPosition;
		}
	}

	public void Init(int awake_exp)
	{
		for (int i = 0; i < awake_exp; i++)
		{
			GameObject instance = UnityEngine.Object.Instantiate(this.m_PrefabStigma) as GameObject;
			this.AddInstance(instance);
		}
		this.PlaceIcons();
	}
}
