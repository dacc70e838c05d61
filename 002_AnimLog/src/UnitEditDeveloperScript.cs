/*
 * Runs a one-shot timer: StartCounter arms it with a callback, and FixedUpdate adds elapsed time
 * until one second has passed, then disarms it and calls the callback once.
 */
using UnityEngine;

using System;

public class UnitEditDeveloperScript : MonoBehaviour
{
	private float m_Counter = 0.0f;
	private bool m_UpdateFlag = false;
	private System.Action m_CountZeroDelegate = null;


	public void StartCounter(System.Action countZeroDelegate)
	{
		m_Counter = 0.0f;
		m_UpdateFlag = true;
		m_CountZeroDelegate = countZeroDelegate;
	}
	private void FixedUpdate()
	{
		if(m_UpdateFlag)
		{
			m_Counter += Time.deltaTime;
			if(1.0f <= m_Counter)
			{
				m_UpdateFlag = false;
				m_CountZeroDelegate();
			}
		}
	}
}
