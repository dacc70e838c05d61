/*
 * On Awake, loads the unit-edit menu bar prefab, instantiates it and registers the instance as a
 * scene root.
 */
using UnityEngine;

public class UnitEditAwakeMenuScript : MonoBehaviour
{
	void Awake( )
	{
	    // バーのprefab読み込み.
	    Object obj = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditMenuBarPrefab");

	    // バーの生成.
	    GameObject menubar = Instantiate(obj) as GameObject;

	    SceneManager.AppendSceneRoot( menubar );
	}
}
