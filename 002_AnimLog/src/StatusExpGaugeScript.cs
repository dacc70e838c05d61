using UnityEngine;

/// <summary>
/// Experience gauge of an item in three parts: the centre stretches to exp / next_exp (kept in
/// 0..1) and the right end follows it; at zero the parts are hidden. The end parts keep their
/// width, as in CommonGauge.
/// </summary>
public class StatusExpGaugeScript : MonoBehaviour
{
	public SpriteRoot m_GageBarLeft;		// 左側
	public SpriteRoot m_GageBarCenter;		// 中央 (伸縮)
	public SpriteRoot m_GageBarRight;		// 右側

	public void SetGauge( float next_exp, float exp )
	{
		float percent = ( next_exp > 0f ) ? Mathf.Clamp01( exp / next_exp ) : 0f;

		if( percent == 0f )
		{
			m_GageBarLeft.gameObject.SetActive( false );
			m_GageBarCenter.gameObject.SetActive( false );
			m_GageBarRight.gameObject.SetActive( false );
			return;
		}

		m_GageBarLeft.gameObject.SetActive( true );
		m_GageBarCenter.gameObject.SetActive( true );
		m_GageBarRight.gameObject.SetActive( true );

		float baseWidth = m_GageBarLeft.width + m_GageBarCenter.width + m_GageBarRight.width;
		float centerWidth = Mathf.Max( 0f, ( baseWidth * percent ) - m_GageBarLeft.width - m_GageBarRight.width );
		m_GageBarCenter.transform.localScale = new Vector3( centerWidth / m_GageBarCenter.width, 1f, 1f );
		// 右側を中央の端へ
		Vector3 left = m_GageBarLeft.transform.localPosition;
		m_GageBarRight.transform.localPosition = new Vector3( m_GageBarCenter.transform.localPosition.x + centerWidth, left.y, left.z );
	}
}
