using UnityEngine;

/// <summary>
/// A door of a stage prefab (ActStageDoorSet). ActMain turns its script on when the floor's door
/// opens and waits for the next floor's entrance door to have it on; the door itself is blank art.
/// </summary>
public class ActStageDoor : MonoBehaviour
{
}
