using UnityEngine;

/// <summary>
/// The action game's debug menu; the UI's debug button switches it on and off through enabled.
/// </summary>
public class DebugMenuScript : MonoBehaviour
{
}
