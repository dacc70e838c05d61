/*
 * Ties a UISlider to a UIScrollList. CreateSlider points the list's slider and delegates at this
 * slider, scales the knob by a ratio, restarts the slider, and attaches left and right end pieces
 * to the knob. Start sets this script as the invoke target of the top and bottom buttons, which
 * scroll the list to its start or end.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowSliderScript : MonoBehaviour
{
	public UISlider m_Slider;
	public GameObject m_KnobSidePrefab;
	public UIButton m_ButtonTop;
	public UIButton m_ButtonBottom;

	private UIScrollList m_ScrollList;

	public void Start()
	{
		m_ButtonTop.scriptWithMethodToInvoke = this;
		m_ButtonBottom.scriptWithMethodToInvoke = this;
	}

	public void CreateSlider(UIScrollList scrollList, float ratio)
	{
		scrollList.slider = m_Slider;
		m_Slider.SetValueChangedDelegate(scrollList.SliderMoved);
		m_Slider.SetInputDelegate(scrollList.SliderInputDel);

		m_ScrollList = scrollList;

		// Example: a knob width of 40 with ratio 0.5 gives 20, and stopKnobFromEdge of 10 keeps
		// the knob half its width from each end.
		float _sliderKnobSize = m_Slider.knobSize.x * ratio;
		m_Slider.knobSize.x = _sliderKnobSize;
		m_Slider.stopKnobFromEdge = (_sliderKnobSize * 0.5f);

		//Slider.Startをコールすると修正によって減算する処理があるため、
		//Slider.Startをコールする前に設定する必要がある。
		m_Slider.knobSize *= 8.0f;

		m_Slider.Start();

		createKnobSide(
			m_KnobSidePrefab.transform.FindChild("Slider Knob Side L").gameObject,
			_sliderKnobSize,
			true);

		createKnobSide(
			m_KnobSidePrefab.transform.FindChild("Slider Knob Side R").gameObject,
			_sliderKnobSize,
			false);
	}

	private void createKnobSide(GameObject knobSidePrefab, float sliderKnobSize, bool left)
	{

		GameObject _knobSideLeftSprite = Instantiate(knobSidePrefab) as GameObject;

		UIScrollKnob _knobController = m_Slider.GetKnob();

		float _half = sliderKnobSize * 0.5f;

		_knobSideLeftSprite.transform.position = _knobController.transform.position;
		_knobSideLeftSprite.transform.rotation = _knobController.transform.rotation;
		// The end piece moves half the knob width left or right and -1 on z along the knob's axes,
		// then is parented so it moves with the knob.
		_knobSideLeftSprite.transform.Translate((left ? -_half : _half), 0.0f, -1.0f);
		_knobSideLeftSprite.transform.parent = _knobController.transform;
	}

	private void TapButtonTop()
	{
		// 0 is the start of the list and 1 is the end.
		m_ScrollList.ScrollListTo(0.0f);
	}

	private void TapButtonBottom()
	{
		m_ScrollList.ScrollListTo(1.0f);
	}
}
