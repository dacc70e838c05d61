/*
 * Each frame, shows the up and down arrows of a scroll list only when its content is taller than
 * the viewable area. At position 0 only the upper arrow shows, at 1 only the lower, and in between
 * both.
 */
using UnityEngine;

public class UnitEditScrollListArrowScript : MonoBehaviour
{
	public UIScrollList ScrollList { get; set; }
	public MeshRenderer m_UpperArrow;
	public MeshRenderer m_LowerArrow;

	// Update is called once per frame
	void Update ()
	{
		if (ScrollList != null)
		{
			if (ScrollList.ContentExtents > ScrollList.viewableArea.y)
			{
				float scroll_position = ScrollList.ScrollPosition;

				m_UpperArrow.enabled = scroll_position < 1f;
				m_LowerArrow.enabled = scroll_position > 0f;
			}
			else
			{
				m_UpperArrow.enabled = false;
				m_LowerArrow.enabled = false;
			}
		}
	}
}
