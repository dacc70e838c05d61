using UnityEngine;

/// <summary>
/// Holds the stage door objects as set in the inspector; this class itself does nothing at runtime.
/// </summary>
public class ActStageDoorSet : MonoBehaviour {

	//ドアーって出たり消えたりさせる
	public GameObject[] m_DoorOutObject;
	// ドアーって現れないかもしれない
	public GameObject[] m_DoorInObject;
    // Use this for initialization
    public void Start () {
	}
	
	// Update is called once per frame
    public void Update () {
	
	}
}
