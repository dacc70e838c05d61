using UnityEngine;

/// <summary>
/// The town camera: while Control is on, a scroll on the screen slides the object it translates
/// (the camera's own object unless the scene names another) over the ground.
/// </summary>
public class CityCamera : MonoBehaviour
{
	/// <summary>
	/// World units moved per screen pixel of scroll.
	/// </summary>
	private const float SCROLL_RATE = 0.02f;

	public GameObject	m_TranslateObject;

	private bool		m_Control;

	public bool Control
	{
		set { m_Control = value; }
		get { return m_Control; }
	}

	void Awake()
	{
		if (m_TranslateObject == null)
		{
			m_TranslateObject = gameObject;
		}
	}

	void Update()
	{
		if (!m_Control || !TouchManager.IsScrolling())
		{
			return;
		}
		// The ground follows the finger, so the camera moves the other way.
		Vector2 delta = TouchManager.GetScrollDeltaLength();
		Vector3 pos = m_TranslateObject.transform.position;
		pos.x -= delta.x * SCROLL_RATE;
		pos.z -= delta.y * SCROLL_RATE;
		pos.x = Mathf.Clamp(pos.x, 0.0f, CityArea.GRID_MAX * CityArea.CHIP_SIZE);
		pos.z = Mathf.Clamp(pos.z, 0.0f, CityArea.GRID_MAX * CityArea.CHIP_SIZE);
		m_TranslateObject.transform.position = pos;
	}
}
