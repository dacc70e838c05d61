/*
 * On start, loads the RuinListWindow prefab and instantiates one copy.
 */
using UnityEngine;

public class RuinDeveloperScript : MonoBehaviour 
{
	void Start () 
    {
        UnityEngine.Object prefab = ResourceManager.Load("SIM/City/Prefabs/RuinListWindow");
        UnityEngine.Object.Instantiate(prefab);

	}
}
