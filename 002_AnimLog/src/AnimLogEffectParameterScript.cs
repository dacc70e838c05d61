/*
 * Shows one buff change: an icon frame for the stat and direction, the absolute value as digit
 * sprites, a float animation that points down for decreases, and an up or down sound.
 */
using UnityEngine;
using System;
using System.Globalization;

[AddComponentMenu("")]
public class AnimLogEffectParameterScript : MonoBehaviour {

	public PackedSprite				m_Type;				// 効果の種類
	public PackedSprite[]			m_Numbers;			// 効果値

	protected bool					m_Plus;
	protected AnimLogPropAnimationScript
									m_Anim;

	/// <summary>
	/// Negates offset_y and restarts the float animation each time it runs while m_Anim is set and
	/// m_Plus is false; both Start and Init call it.
	/// </summary>
	private void
	InvertY()
	{
		if (m_Anim && !m_Plus) {
			m_Anim.offset_y *= -1.0f;
			m_Anim.Restart();
		}
	}

	private void
	Start()
	{
		m_Anim = GetComponent<AnimLogPropAnimationScript>();
		InvertY();
	}

	public void
	Init(AnimLogComponentsScript	components, AnimLog.BufferData buff)
	{
		if (buff.m_Kind == Report.BTL_BUF_ACT_KIND.ADD ||
			buff.m_Kind == Report.BTL_BUF_ACT_KIND.ICON_ADD) {
			m_Plus = true;
		} else {
			m_Plus = false;
			InvertY();
		}

		int Type = 0;
		// Decreases use frames 0 to 3 and increases use 4 to 7, in the order attack, defence,
		// intelli, speed; other types keep frame 0.
		switch (buff.m_Type) {
		case Report.BTL_BUF_TYPE.ATTACK:
			if (m_Plus) {
				Type = 4;
			} else {
				Type = 0;
			}
			break;
		case Report.BTL_BUF_TYPE.DEFENCE:
			if (m_Plus) {
				Type = 5;
			} else {
				Type = 1;
			}
			break;
		case Report.BTL_BUF_TYPE.INTELLI:
			if (m_Plus) {
				Type = 6;
			} else {
				Type = 2;
			}
			break;
		case Report.BTL_BUF_TYPE.SPEED:
			if (m_Plus) {
				Type = 7;
			} else {
				Type = 3;
			}
			break;
		}

		// 数値を取り出して文字列化
		float ValueFloat = Math.Abs(buff.m_Val) / 1000.0f;
		// m_Val holds thousandths, so -1500 becomes "1.5". The invariant culture keeps the
		// separator a '.', which maps to frame 10 below.
		string ValueString = ValueFloat.ToString(CultureInfo.InvariantCulture);

		// タイプの表示
		m_Type.PlayAnim(0, Type);
		m_Type.PauseAnim();

		int ParamType = 0;
		if (m_Plus) {
			ParamType = 1;
		} else {
			ParamType = 0;
		}

		int num_maxs = Math.Min(ValueString.Length, m_Numbers.Length);;

		// データを参照して表示
		int num = 0;
		for (; num < num_maxs; ++num) {
			int Numeric = 0;
			if (ValueString[num] == '.') {
				Numeric = 10;
			} else {
				Numeric = Convert.ToInt32(ValueString[num].ToString());
			}
			m_Numbers[num].PlayAnim(ParamType, Numeric);
			m_Numbers[num].PauseAnim();
		}

		// Sprites beyond the length of the value string are hidden.
		for (; num < m_Numbers.Length; ++num) {
			m_Numbers[num].gameObject.SetActive(false);
		}

		if (m_Plus) {
			components.m_Properties.Sounds.m_SE_EffectUp.Play();
		} else {
			components.m_Properties.Sounds.m_SE_EffectDown.Play();
		}

	}
	

}
