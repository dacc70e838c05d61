/*
 * Creates a slider from m_SliderPrefab under this object and passes it this object's UIScrollList
 * and a knob ratio; CommanderCardWindowSliderScript.CreateSlider does all the wiring.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowScrollListScript : MonoBehaviour
{
	public GameObject m_SliderPrefab;

	public void InstantiateSlider(float ratio)
	{
		GameObject _sliderObj = Instantiate(m_SliderPrefab) as GameObject;

		CommanderCardWindowSliderScript _sliderController = _sliderObj.GetComponent<CommanderCardWindowSliderScript>();
		_sliderObj.transform.parent = transform;

		UIScrollList _scrollListController = GetComponent<UIScrollList>();

		_sliderController.CreateSlider(_scrollListController, ratio);
	}
}
