/*
 * A button that copies the id and name from the territory row on ScriptObj into the territory
 * application on ApplicationObj, then tells it to open its window.
 */
using UnityEngine;

public class ResourseChangeButtonScript : MonoBehaviour {

    public GameObject ApplicationObj;
	public GameObject ScriptObj;

	void Tap()
	{
		ApplicationObj.GetComponent<ProfileTerritoryApplicationScript> ().SetId (ScriptObj.GetComponent<ProfileTerritoryResourseList> ().GetId ());
        ApplicationObj.GetComponent<ProfileTerritoryApplicationScript>().SetText(ScriptObj.GetComponent<ProfileTerritoryResourseList>().GetName());
		ApplicationObj.GetComponent<ProfileTerritoryApplicationScript> ().OpenWindow ();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
