/*
 * Draws a horizontal fill gauge from three sprites: a fixed left cap, a center bar stretched by
 * the fill ratio, and a right cap moved to the bar's end. A zero ratio hides all three.
 */
using UnityEngine;

public class MonsterCardWindowGaugeScript : MonoBehaviour
{
	public PackedSprite m_LeftSprite;
	public PackedSprite m_CenterSprite;
	public PackedSprite m_RightSprite;
	
	private void Awake()
	{
		clear();
	}
	
	private void clear()
	{
		m_LeftSprite.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		m_CenterSprite.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		m_RightSprite.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
	}

	public void SetValue(float current, float total)
	{
		// A non-positive total gives 0, and other ratios are held in 0..1. For example, 50 of 200
		// gives 0.25, so the right cap sits a quarter of the center width along.
		float ratio = total > 0.0f ? Mathf.Clamp01(current / total) : 0.0f;
		
		if (ratio > 0.0f) {
			m_LeftSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			m_CenterSprite.transform.localScale = new Vector3(ratio, 1.0f, 1.0f);
			m_RightSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			m_RightSprite.transform.position = m_CenterSprite.transform.position;
			m_RightSprite.transform.Translate(m_CenterSprite.width * ratio, 0.0f, 0.0f);
		} else {
			clear();
		}
	}
}
