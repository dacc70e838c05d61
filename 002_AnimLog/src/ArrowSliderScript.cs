using UnityEngine;

/// <summary>
/// The slider with up and down arrows beside a scroll list. With m_SnapScrollList the two are
/// linked (the slider moves the list, the list moves the knob); AdjustSlider sizes the knob to the
/// part of the list that is in view and hides the slider while everything fits.
/// </summary>
public class ArrowSliderScript : MonoBehaviour
{
	public UISlider m_Slider;
	public UIScrollList m_ScrollList;
	public UIButton m_ButtonUp;
	public UIButton m_ButtonDown;
	// 0 より大きいとき、スライダーの長さをこの値にする（リストの表示範囲の高さ）.
	public float m_AutoLength = 0f;
	// true のとき、スライダーとリストを連動させる（スライダーでリストが動き、リストでノブが動く）.
	public bool m_SnapScrollList = true;
	// ノブの最小の長さ.
	public float m_MinKnobLength = 16f;

	bool m_Linked = false;

	public UISlider Slider
	{
		get { return m_Slider; }
	}

	public UIScrollList ScrollList
	{
		get { return m_ScrollList; }
		set
		{
			m_ScrollList = value;
			m_Linked = false;
			link();
		}
	}

	void Start()
	{
		if( m_ButtonUp != null )
		{
			m_ButtonUp.scriptWithMethodToInvoke = this;
			m_ButtonUp.methodToInvoke = "TapButtonUp";
		}
		if( m_ButtonDown != null )
		{
			m_ButtonDown.scriptWithMethodToInvoke = this;
			m_ButtonDown.methodToInvoke = "TapButtonDown";
		}
		link();
		AdjustSlider();
	}

	void link()
	{
		if( m_Linked || !m_SnapScrollList || m_Slider == null || m_ScrollList == null )
		{
			return;
		}
		m_ScrollList.slider = m_Slider;
		m_Slider.SetValueChangedDelegate( m_ScrollList.SliderMoved );
		m_Slider.SetInputDelegate( m_ScrollList.SliderInputDel );
		m_Linked = true;
	}

	/// <summary>
	/// Call after the list's items change. With m_AutoLength set the slider's track takes that
	/// length; the knob's length is the track's times the part in view (a list twice as long as its
	/// view gives half), never under m_MinKnobLength.
	/// </summary>
	public void AdjustSlider()
	{
		if( m_Slider == null )
		{
			return;
		}
		link();

		if( m_AutoLength > 0f )
		{
			m_Slider.SetSize( m_AutoLength, m_Slider.height );
		}

		if( m_ScrollList == null )
		{
			return;
		}

		float view = m_ScrollList.viewableArea.y;
		float content = m_ScrollList.ContentExtents;
		bool scrollable = content > view && view > 0f;

		m_Slider.gameObject.SetActive( scrollable );
		if( m_ButtonUp != null )
		{
			m_ButtonUp.gameObject.SetActive( scrollable );
		}
		if( m_ButtonDown != null )
		{
			m_ButtonDown.gameObject.SetActive( scrollable );
		}
		if( !scrollable )
		{
			return;
		}

		float knob = Mathf.Max( m_MinKnobLength, m_Slider.width * view / content );
		Vector2 size = m_Slider.knobSize;
		size.x = knob;
		m_Slider.knobSize = size;
		m_Slider.stopKnobFromEdge = knob * 0.5f;
		m_Slider.Start();

		m_Slider.Value = m_ScrollList.ScrollPosition;
	}

	/// <summary>
	/// Called by name from the up arrow: to the top of the list.
	/// </summary>
	void TapButtonUp()
	{
		if( m_ScrollList != null )
		{
			m_ScrollList.ScrollListTo( 0.0f );
		}
	}

	/// <summary>
	/// Called by name from the down arrow: to the bottom of the list.
	/// </summary>
	void TapButtonDown()
	{
		if( m_ScrollList != null )
		{
			m_ScrollList.ScrollListTo( 1.0f );
		}
	}
}
