// Stand-in for the EZ GUI toolkit: UISlider, a track with a knob holding a value from 0 to 1; a change of value moves the knob and calls its delegate and scriptWithMethodToInvoke.methodToInvoke.
using UnityEngine;

public class UISlider : AutoSpriteControlBase
{
	// The value the slider takes at Start.
	public float defaultValue;
	public Vector2 knobSize;
	// How far the knob stops from each end of the track.
	public float stopKnobFromEdge;

	protected float m_value;
	protected UIScrollKnob m_knob;

	public float Value
	{
		get { return m_value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_value)
				return;
			m_value = v;
			PlaceKnob();
			ValueChanged();
			InvokeMethod();
		}
	}

	/// <summary>Makes the knob (once) at the knob size and sets the value to defaultValue, the knob where it is.</summary>
	public override void Start()
	{
		base.Start();
		if (m_knob == null)
		{
			GameObject go = new GameObject(name + " - Knob");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			m_knob = go.AddComponent<UIScrollKnob>();
		}
		m_knob.SetSize(knobSize.x, knobSize.y);
		Value = defaultValue;
		PlaceKnob();
	}

	public UIScrollKnob GetKnob()
	{
		return m_knob;
	}

	// The knob runs along the width of the track, from stopKnobFromEdge in from the left end (0) to as far in from the right (1).
	protected void PlaceKnob()
	{
		if (m_knob == null)
			return;
		float left = -width * 0.5f + stopKnobFromEdge;
		float right = width * 0.5f - stopKnobFromEdge;
		Vector3 pos = m_knob.transform.localPosition;
		pos.x = Mathf.Lerp(left, right, m_value);
		m_knob.transform.localPosition = pos;
	}
}
