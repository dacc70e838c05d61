/*
 * Grows a slider sprite's horizontal scale from 0 to 1 over three seconds, then calls the callback
 * given to Setup, if there is one, and destroys its own GameObject.
 */
using UnityEngine;

public class UnitEditDummyEffectScript : MonoBehaviour
{
	public GameObject m_SliderSprite = null;					// スライダースプライト

	private System.Action m_Action = null;
	private float m_Time = 0.0f;

	// <summary>
	// Start this instance.
	// </summary>
	void Start()
	{
		m_SliderSprite.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
	}


	// <summary>
	// FixedUpdate this instance.
	// </summary>
	void FixedUpdate()
	{
		const float maxTime = 3.0f;

		if(m_Time < maxTime)
		{
			// Clamping caps m_Time at 3, so scaleRate reaches exactly 1.0 and the finishing branch
			// runs; for example 2.98 + 0.02 gives 1.0.
			m_Time = Mathf.Clamp(m_Time + Time.deltaTime, 0.0f, maxTime);
			float scaleRate = m_Time / maxTime;
			m_SliderSprite.transform.localScale = new Vector3(scaleRate, 1.0f, 1.0f);

			if(1.0f <= scaleRate)
			{
				if(m_Action != null)		m_Action();
				Destroy(this.gameObject);
			}
		}
	}

	// <summary>
	// UnitEditDummyEffectObject の作成.
	// </summary>
	public void Setup( System.Action action )
	{
		m_Action = action;
	}


}
