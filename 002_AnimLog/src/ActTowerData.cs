using UnityEngine;

/// <summary>
/// A tower: the stage of each floor and its prefab.
/// </summary>
[System.Serializable]
public class ActTowerData
{
	public	int[]	stage_id;
	public	string	prefab_name;

	//	ステージのプレハブ名（Stages/ の下）
	public string GetPrefabName()
	{
		return prefab_name;
	}
}
