/*
 * Shows an integer on a row of digit sprites, with its sign folded into the choice between damage
 * and non-damage frames.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class AnimLogEffectNumberScript : MonoBehaviour {

	public int						m_Value;			// 表示値 (HC)
	public PackedSprite[]			m_Numbers;			// 数字

	public void
	Clear()
	{
	
	}

	public void
	Set(bool damage, int val)
	{

		// A negative value flips the style; for example, Set(false, -30) stores 30 and uses the
		// damage frames (set 1).
		if (val < 0) {
			damage = !damage;
			val = Math.Abs(val);
		}

		m_Value = val;

		int Type = 0;
		if (damage) {
			Type = 1;
		} else {
			Type = 0;
		}

		// 文字列に変換
		string ValueString = val.ToString();

		// 表示できる桁数までしか表示しない
		int num_maxs = Math.Min(ValueString.Length, m_Numbers.Length);

		// 文字列を順番に割り当てて表示
		int num = 0;
		for (; num < num_maxs; ++num) {
			m_Numbers[num].gameObject.SetActive(true);
			int Numeric = 0;
			// Sprite 0 takes the last character, so "123" shows 3, 2 and 1 on sprites 0, 1 and 2.
			Numeric = Convert.ToInt32(ValueString[num_maxs - 1 - num].ToString());
			m_Numbers[num].PlayAnim(Type, Numeric);
			m_Numbers[num].PauseAnim();
		}

		for (; num < m_Numbers.Length; ++num) {
			m_Numbers[num].gameObject.SetActive(false);
		}
	}

	public int
	Get()
	{
		return m_Value;
	}
}
