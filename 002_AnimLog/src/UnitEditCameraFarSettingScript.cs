/*
 * When Start runs, sets the attached Camera's far value to the inspector-set m_FarLowMemory.
 */
using UnityEngine;

public class UnitEditCameraFarSettingScript : MonoBehaviour
{
    public float m_FarLowMemory;

	void Start ()
	{
        Camera camera = gameObject.GetComponent<Camera>();
        camera.far = m_FarLowMemory;
	}
}
