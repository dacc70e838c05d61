//
//  ShopPackHighLowWindowScript.cs
//

using UnityEngine;
using System;

public class ShopPackHighLowWindowScript : PoleGenericWindowScript
{
	public SpriteText m_MessageText;
	public SpriteText m_WinningText;
	public SpriteText m_InfoText;
	public SpriteText m_TimeText;
	public SpriteText m_CPText;
	public SpriteText m_BtnHigh;
	public SpriteText m_BtnLow;

	/// <summary>
	/// TapHigh and TapLow overwrite this on every tap, so the last tap wins.
	/// </summary>
	protected SELECT_STATUS m_SelectStatus = SELECT_STATUS.NONE;

	/// <summary>
	/// m_ModeTM is the server time passed to GetSecondsRemaining. m_RemainTM caches the last
	/// seconds value so that Update redraws the text only when that value changes.
	/// </summary>
	protected long m_ModeTM;
	protected long m_RemainTM;

	/// <summary>
	/// m_OverCP is the CP value written into both button labels once the bonus countdown has run
	/// out.
	/// </summary>
	protected int m_OverCP;
	protected int m_BaseCost;
	
	public enum SELECT_STATUS
	{
		NONE,
		HIGH,
		LOW,
	}
	
	public SELECT_STATUS SelectStatus
	{
		get { return m_SelectStatus; }
		set{m_SelectStatus = value;}
	}

	private void SetRemainTime(long second)
	{
		// While time remains, shows the countdown in red. At zero or below it hides the timer and
		// rewrites both labels with m_OverCP in place of the per-index point used by SetInitData.
		if (second > 0)
		{
			string timestr = MLTable.GetString(2231);
			timestr = timestr.Replace("[TIME_COUNT]", "[#ff0000ff]" + ServerWebAccessMain.GetStringFromSecond(second));
			m_TimeText.Text = timestr;
		}
		else
		{
			m_TimeText.gameObject.SetActive(false);

			// 再ボタンの文言を変更
			{
				string szText = MLTable.GetString (1272);
				szText = szText.Replace ("[VALUE_01]", m_BaseCost.ToString ());
				szText = szText.Replace ("[CP_01]", m_OverCP.ToString ());
				m_BtnHigh.Text = szText;
			}
			{
				string szText = MLTable.GetString (1273);
				szText = szText.Replace ("[VALUE_01]", m_BaseCost.ToString ());
				szText = szText.Replace ("[CP_01]", m_OverCP.ToString ());
				m_BtnLow.Text = szText;
			}
		}
	}
	
	public void SetInitData(ShopPackData data, int index, int cp)
	{
		m_BaseCost = data.pack.high_low.base_cost;
		// 高低臨時ボーナス一時発生中(cp超過するきっかけになったmapに固定で表示させる)
		if (data.pack.high_low.t_bonus_tm > 0)
		{
			// While a temporary bonus is active, the over-CP comes fixed from the pack data.
			// Otherwise it comes from the point for this index.
			m_OverCP   = data.pack.high_low.t_over_cp;
		}
		else
		{
			m_OverCP = data.GetPoint(index);
		}
		
		string tmp = MLTable.GetString(2243);
		m_MessageText.Text = tmp.Replace ("[VALUE_01]", data.pack.high_low.base_cost.ToString());
		
		tmp = MLTable.GetString(2244);
		m_WinningText.Text = tmp.Replace ("[VALUE_01]", data.pack.high_low.win_num.ToString());
		
		tmp = MLTable.GetString(2245);
		m_InfoText.Text = tmp.Replace ("[VALUE_01]", data.pack.high_low.next_prize_num.ToString());

		{
			// The initial labels always use GetPoint(index), even when m_OverCP differs.
			// SetRemainTime swaps in m_OverCP only after expiry.
			string szText = MLTable.GetString(1272);
			szText = szText.Replace("[VALUE_01]", m_BaseCost.ToString());
			szText = szText.Replace("[CP_01]", data.GetPoint(index).ToString());
			m_BtnHigh.Text = szText;
		}
		{
			string szText = MLTable.GetString(1273);
			szText = szText.Replace("[VALUE_01]", m_BaseCost.ToString());
			szText = szText.Replace("[CP_01]", data.GetPoint(index).ToString());
			m_BtnLow.Text = szText;
		}

		m_CPText.Text = cp.ToString();
		
		m_ModeTM = data.pack.high_low.t_bonus_tm_c;
		m_RemainTM = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);
		// If the bonus has already expired, this call replaces the labels immediately.
		SetRemainTime(m_RemainTM);
	}

	private void Update()
	{
		// Runs every frame, but text is rebuilt only when the whole-second remainder changes.
		long remain = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);
		if (remain != m_RemainTM)
		{
			m_RemainTM = remain;
			SetRemainTime(m_RemainTM);
		}
	}
	
	private void TapHigh()
	{
		m_SelectStatus = SELECT_STATUS.HIGH;
	}
	
	private void TapLow()
	{
		m_SelectStatus = SELECT_STATUS.LOW;
	}

}
