/*
 * Turns multi-touch input off while this component exists and restores the earlier setting when it
 * is destroyed.
 */
using UnityEngine;

public class SingleTouchScript : MonoBehaviour
{
	private bool m_prevMultiTouchEnabled;
	
	void Awake ()
	{
		m_prevMultiTouchEnabled = Input.multiTouchEnabled;
    	Input.multiTouchEnabled = false;
	}

	void OnDestroy()
	{
    	Input.multiTouchEnabled = m_prevMultiTouchEnabled;
	}
}
