/*
 * Shows a currency amount next to one icon chosen from a list of icon sprites. The buy-pack button
 * uses one instance for each amount it displays.
 */
using UnityEngine;


[AddComponentMenu("")]
public class ShopBuyPackButtonPointScript : MonoBehaviour
{
	public PackedSprite[] m_IconImages;
	public SpriteText m_PointText;

	/*===========================================================================*/
	/*!
	 *  \brief   表示させる通貨を切り替える
	 * 
	 *  \param   icon_index 通貨index
	 *  \retval  none
	 */
	public void SetActiveIcon(int icon_index)
	{
		// An index past the end falls back to 0. For example, 5 with three icons shows icon 0, and
		// a negative index matches no icon, so all are hidden.
		if( icon_index >= m_IconImages.Length )
			icon_index = 0 ;
		
		for (int i = 0 ; i < m_IconImages.Length ; ++i)
		{
			// Stops at the first missing icon and leaves the later ones as they were.
			if (!m_IconImages[i])
			{
				return;
			}
			
			if (i == icon_index)
			{
				m_IconImages[i].gameObject.SetActive(true);
			} else
			{
				m_IconImages[i].gameObject.SetActive(false);
			}
		}
	}

	/*===========================================================================*/
	/*!
	 *  \brief   通貨の数を表示する
	 * 
	 *  \param   point 表示させる金額
	 *  \retval  none
	 */
	public void SetPoint(int point)
	{
		m_PointText.Text = point.ToString();
	}
}
