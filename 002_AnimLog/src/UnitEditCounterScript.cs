/*
 * Counts down on the fixed time step and calls a delegate once, with a stored GameObject, when it
 * reaches zero. StartCountDown takes the count in sixtieths of a second, so 90 gives 1.5 s.
 * CancelCountDown sets the counter to zero without calling the delegate and reports whether a
 * countdown was running.
 */
using System;
using UnityEngine;

public class UnitEditCounterScript : MonoBehaviour
{
	private float m_Counter;
	private Action<GameObject> m_CountZeroDelegate;
	private GameObject m_GameObject;

	private void FixedUpdate()
	{
		// A counter at 0 or below is never decremented, so starting with count 0 never calls the
		// delegate.
		if (m_Counter > 0)
		{
			m_Counter -= Time.fixedDeltaTime;

			if (m_Counter <= 0)
			{
				m_Counter = 0;

				if (m_CountZeroDelegate != null)
				{
					m_CountZeroDelegate(m_GameObject);
				}
			}
		}
	}

	public void StartCountDown(int count, Action<GameObject> countZeroDelegate, GameObject gameObject)
	{
		m_Counter = (count / 60.0f);
		m_CountZeroDelegate = countZeroDelegate;
		m_GameObject = gameObject;
	}

	public bool CancelCountDown()
	{
		if (m_Counter != 0.0f)
		{
			m_Counter = 0.0f;
			return true;
		}

		return false;
	}

	public bool IsCountEnd()
	{
		return (m_Counter <= 0.0f);
	}
}
