using UnityEngine;

// AllianceRequestPanelFriendScript
[AddComponentMenu("")]
public class AllianceRequestPanelFriendScript : AllianceRequestPanelBaseScript
{
  // Use this for initialization
  void Start () 
  {
  }

  // Update is called once per frame
  void Update () {
  }

}
