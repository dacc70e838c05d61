/*
 * An empty Unity component with no fields or methods, added through the Scripts/UI/LayoutRect menu
 * entry.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI/LayoutRect")]
public class LayoutRect : MonoBehaviour
{
}
