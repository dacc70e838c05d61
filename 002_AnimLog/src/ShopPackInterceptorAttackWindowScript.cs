//
//  ShopPackInterceptorAttackWindowScript.cs
//

using UnityEngine;
using System;

public class ShopPackInterceptorAttackWindowScript : PoleGenericWindowScript
{
	public SimpleSpriteSystemFont m_Msg1;
	public SpriteText m_TimeText;
	public SimpleSpriteSystemFont m_Msg2;
	public SpriteText m_CPText;
	public UIButton m_ButtonRepeat;
	
	
	/// <summary>
	/// Each tap overwrites this value, so the last tap wins.
	/// </summary>
	protected SELECT_STATUS m_SelectStatus = SELECT_STATUS.NONE;
	protected long m_ModeTM;
	protected long m_RemainTM;
	
	public enum SELECT_STATUS
	{
		NONE,
		OK,
		REPEAT,
	}
	
	public SELECT_STATUS SelectStatus
	{
		get { return m_SelectStatus; }
		set{m_SelectStatus = value;}
	}

	private void SetRemainTime(long second)
	{
		// Unlike the high-low window, there is no expiry branch: the countdown text keeps showing
		// at zero or below.
		string timestr = MLTable.GetString(2231);
		timestr = timestr.Replace("[TIME_COUNT]", "[#ff0000ff]" + ServerWebAccessMain.GetStringFromSecond(second));
		m_TimeText.Text = timestr;
	}
	
	public void SetInitData(SIM_ShopPackGachaExec.Boss boss, bool Repeatable)
	{
		m_Msg1.m_Text = boss.mode_msg;
		m_Msg1.SetText();
		
		m_ModeTM = boss.mode_tm_c;
		
		m_Msg2.m_Text = boss.mode_annotation;
		m_Msg2.SetText();
		
		//bossptが０なら再挑戦は出来ない
		if(0 >= boss.hp) {
			// Boss HP of 0 or less hides the repeat button entirely. Only when HP is positive can
			// a non-repeatable result merely disable it.
			m_ButtonRepeat.gameObject.SetActive(false);
		}
		else if (!Repeatable)
		{
			m_ButtonRepeat.controlIsEnabled = false;
		}
	}
	
	public void SetInitData(SIM_ShopPackGachaExec.HighLow highlow, bool Repeatable)
	{
		m_Msg1.m_Text = highlow.t_bonus_msg;
		m_Msg1.SetText();
		
		m_ModeTM = highlow.t_bonus_tm_c;
		
		m_Msg2.m_Text = highlow.t_bonus_annotation;
		m_Msg2.SetText();
		
		if (!Repeatable)
		{
			m_ButtonRepeat.controlIsEnabled = false;
		}
	}

	public void SetInitData(SIM_ShopPackGachaExec data, bool Repeatable)
	{
		// Boss data takes precedence over high-low data. If neither is present, m_ModeTM keeps its
		// earlier value, 0 on a fresh instance.
		if (data.boss != null)
		{
			SetInitData(data.boss, Repeatable);
		}
		else if (data.high_low != null)
		{
			SetInitData(data.high_low, Repeatable);
		}
		
		m_RemainTM = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);
		
		SetRemainTime(m_RemainTM);
		m_CPText.Text = data.resource.cp.ToString();
	}
	
	private void Update()
	{
		// Recomputes the remaining time every frame and redraws only when the second count
		// changes.
		long remain = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);
		if (remain != m_RemainTM)
		{
			m_RemainTM = remain;
			SetRemainTime(remain);
		}
	}
	
	private void TapOK()
	{
		m_SelectStatus = SELECT_STATUS.OK;
	}
	
	private void TapRepeat()
	{
		m_SelectStatus = SELECT_STATUS.REPEAT;
	}
	
}
