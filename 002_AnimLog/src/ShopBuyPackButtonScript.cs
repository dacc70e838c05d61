/*
 * Sets up one gacha purchase button from a pack and an index. It enables the button according to
 * draw rules, shows the name and the owned points, and picks a layout: single draw, multi-draw,
 * interceptor countdown, high-low countdown, or CP ticket. Anchor objects A1–A2 and B1–B3 supply
 * the positions that the name, center text and points are moved to. A countdown mode stores an end
 * time in m_ModeTM, and Update redraws the text whenever the remaining seconds change. The button
 * subscribes to the resource holder's delegates to refresh its amounts, and gacha results update
 * the amounts directly.
 */
using System;
using UnityEngine;


[AddComponentMenu("")]
public class ShopBuyPackButtonScript : MonoBehaviour
{
	public SimpleSpriteSystemFont m_NameText;
	public SpriteText m_CenterText;
	/// <summary>
	/// m_Points serves single-currency packs. For CP ticket packs, m_Points1 shows the ticket count
	/// with icon 0 and m_Points2 shows the owned amount with icon 2.
	/// </summary>
	public ShopBuyPackButtonPointScript m_Points;
	public ShopBuyPackButtonPointScript m_Points1;
	public ShopBuyPackButtonPointScript m_Points2;
	public GameObject m_PosA1;
	public GameObject m_PosA2;
	public GameObject m_PosB1;
	public GameObject m_PosB2;
	public GameObject m_PosB3;

	protected Shop.ResourceHolder m_Resource;
	
	protected ShopPackData m_Pack;
	protected int m_Index;
	/// <summary>
	/// -1 before setup, 0 when there is no countdown, and a positive end time during a countdown.
	/// Update only acts while it is positive.
	/// </summary>
	protected long m_ModeTM = -1;
	/// <summary>
	/// Last remaining-seconds value shown, so Update can skip redraws when it has not changed.
	/// </summary>
	protected long m_RemainTM;

	/// <summary>
	/// Selects the high-low wording, and on expiry the name switch to m_OverButtonName.
	/// </summary>
	protected bool m_IsHighLow;
	protected int m_WinningCount;
	protected string m_OverButtonName;
	
	
	/// <summary>
	/// Copies only the anchor's local position. Rotation and scale are unchanged.
	/// </summary>
	private void PlaceObject(Transform pos , Transform obj)
	{
		obj.localPosition = pos.localPosition;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ボタン名を維持した変則実行機能についてのマルチ表記
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void SetCenterText(int num)
	{
		// The localized template has [VALUE_1] replaced with the draw count.
		string multi_text = MLTable.GetString(1155);
		multi_text = multi_text.Replace("[VALUE_1]", num.ToString());
		m_CenterText.Text = multi_text;

	}

	/// <summary>
	/// Clears the countdown so Update stops. Counts of 1 or less use the two-row A layout with the
	/// center text hidden, and larger counts, such as 10, show the center text between the name and
	/// the points.
	/// </summary>
	private void SetMultiDraw(int drawCount)
	{
		m_ModeTM = 0;
		m_RemainTM = 0;
		
		SetCenterText(drawCount);

		if (drawCount <= 1)
		{
			m_CenterText.renderer.enabled = false;
			PlaceObject(m_PosA1.transform , m_NameText.transform);
			PlaceObject(m_PosA2.transform , m_Points.transform);

		} else
		{
			m_CenterText.renderer.enabled = true;
			PlaceObject(m_PosB1.transform , m_NameText.transform);
			PlaceObject(m_PosB2.transform , m_CenterText.transform);
			PlaceObject(m_PosB3.transform , m_Points.transform);
		}
	}
	
	
	/*===========================================================================*/
	/*!
	 *  \brief   残り時間表示
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void SetRemainTime(long second)
	{
		// With time left, the countdown text is shown, and in high-low mode it is prefixed by the
		// win count when positive. For example, 3 wins gives the win text, a space, then the
		// countdown.
		if (second > 0)
		{

			if (!m_IsHighLow)
			{
				string remain_text = MLTable.GetString(2231);
				remain_text = remain_text.Replace("[TIME_COUNT]", ServerWebAccessMain.GetStringFromSecond(second));

				m_CenterText.Text = remain_text;
			}
			else
			{
				string remain_text = MLTable.GetString(2250);
				remain_text = remain_text.Replace("[TIME_COUNT]", ServerWebAccessMain.GetStringFromSecond(second));
				if (m_WinningCount > 0)
				{
					string winning_text = MLTable.GetString(1274);
					winning_text = winning_text.Replace("[VALUE_01]", m_WinningCount.ToString());
					remain_text = winning_text + " " + remain_text;
				}

				m_CenterText.Text = remain_text;
			}
		} else if (!m_IsHighLow)
		{
			m_CenterText.renderer.enabled = false;

			PlaceObject(m_PosA1.transform , m_NameText.transform);
			PlaceObject(m_PosA2.transform , m_Points.transform);
		}
		else
		{
			// Expired, high-low: the win count stays visible if positive, and the name switches to
			// the stored post-bonus name.
			if (m_WinningCount > 0)
			{
				string winning_text = MLTable.GetString(1274);
				winning_text = winning_text.Replace("[VALUE_01]", m_WinningCount.ToString());

				m_CenterText.Text = winning_text;
			}
			else
			{
				m_CenterText.renderer.enabled = false;

				PlaceObject(m_PosA1.transform , m_NameText.transform);
				PlaceObject(m_PosA2.transform , m_Points.transform);
			}
			m_NameText.m_Text = m_OverButtonName;
			m_NameText.SetText();
		}
	}


	/*===========================================================================*/
	/*!
	 *  \brief   インターセプターなのでなんきち・下部テロップ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void SetInterceptor(SIM_ShopPack data)
	{
		// Clears the high-low state so SetRemainTime uses the plain countdown wording. The center
		// text sits on top (B1), above the name.
		m_IsHighLow = false;
		m_WinningCount = 0;

		m_CenterText.renderer.enabled = true;
		PlaceObject(m_PosB1.transform , m_CenterText.transform);
		PlaceObject(m_PosB2.transform , m_NameText.transform);
		PlaceObject(m_PosB3.transform , m_Points.transform);

		m_ModeTM = data.mode_tm_c;
		m_RemainTM = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);

		SetRemainTime(m_RemainTM);
	}

	/*===========================================================================*/
	/*!
	 *  \brief   Hi-Low
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void SetHighLow(SIM_ShopPack data)
	{
		m_IsHighLow = true;
		m_WinningCount = data.high_low.win_num;
		// The post-bonus name comes from the server only when a bonus time is set. Otherwise it is
		// the pack's normal button name.
		if (data.high_low.t_bonus_tm > 0)
		{
			m_OverButtonName = data.high_low.t_over_button_name;
		}
		else
		{
			m_OverButtonName = m_Pack.GetButtonName(m_Index);
		}
		
		m_CenterText.renderer.enabled = true;
		PlaceObject(m_PosB1.transform , m_NameText.transform);
		PlaceObject(m_PosB2.transform , m_CenterText.transform);
		PlaceObject(m_PosB3.transform , m_Points.transform);

		m_ModeTM = data.high_low.t_bonus_tm_c;
		m_RemainTM = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);

		SetRemainTime(m_RemainTM);
	}

	/// <summary>
	/// Ends any countdown, hides the center text and moves the name to A1. The point displays are
	/// not moved.
	/// </summary>
	private void SetCPTicket()
	{
		// 消す
		m_ModeTM = 0;
		m_RemainTM = 0;
		m_CenterText.renderer.enabled = false;

		PlaceObject(m_PosA1.transform, m_NameText.transform);
	}

	private void Update()
	{
		if (m_ModeTM > 0)
		{
			// Redraws only when the remaining seconds change, not on every frame.
			long currentSeconds = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);
			if (currentSeconds != m_RemainTM)
			{
				m_RemainTM = currentSeconds;
				SetRemainTime(currentSeconds);
			}
		}
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ボタンの情報を設定する
	 * 
	 *  \param   pack 設定するガチャ 
	 *			  index 設定するガチャのindex
	 *	\retval  none
	 */
	public void SetButtonInfo(ShopPackData pack, int index)
	{
		// Subscribes only on the first setup, and later calls keep that first holder.
		if (m_Resource == null)
		{
			m_Resource = pack.m_Resource;
			m_Resource.m_Delegates.Add(OnResourceChanged);
		}
		m_Pack = pack;
		m_Index = index;

		// ガチャボタンの設定
		bool enable;
		var type = pack.GetType(index);
		// CP packs use the pack-level Drawable. CP ticket packs also need tickets at least equal
		// to the cost, so 2 tickets against a cost of 3 disables the button. All other types use
		// Drawable(index).
		if (type == (int)ShopPackData.PACK_BUTTON_TYPE.CP)
		{
			// CPガチャの場合はdrawableかどうか
			enable = pack.Drawable();
		}
		else if (type == (int)ShopPackData.PACK_BUTTON_TYPE.CP_TICKET)
		{
			// チケットガチャの場合はdrawableか、有効チケットを所持していること
			enable = pack.Drawable() && !(pack.GetTicketNum(index) < pack.GetSubPoint(index));
		}
		else
		{
			enable = pack.Drawable(index);
		}
		gameObject.GetComponent<UIButton>().controlIsEnabled = enable;

		
		
		m_NameText.m_Text = m_Pack.GetButtonName(m_Index);
		m_NameText.SetText();

		// ボタン表示内容の分岐処理
		if (pack.GetType(index) == (int)ShopPackData.PACK_BUTTON_TYPE.CP_TICKET)
		{
			// CPチケットガチャの場合
			m_Points.gameObject.SetActive(false);
			m_Points1.gameObject.SetActive(true);
			m_Points2.gameObject.SetActive(true);
			m_Points1.SetActiveIcon(0);
			m_Points1.SetPoint(m_Pack.GetTicketNum(m_Index));
			m_Points2.SetActiveIcon(2);
			m_Points2.SetPoint(m_Pack.GetOwnPoint(m_Index));

			SetCPTicket();
		}
		else
		{
			// それ以外のガチャの場合
			m_Points.gameObject.SetActive(true);
			m_Points1.gameObject.SetActive(false);
			m_Points2.gameObject.SetActive(false);
			// コイン数の設定
			m_Points.SetActiveIcon(pack.GetIconImage(m_Index));
			m_Points.SetPoint(m_Pack.GetOwnPoint(m_Index));

			// The interceptor layout needs a boss pack, a positive mode time and the CP type.
			// Otherwise high-low applies if there are wins or a bonus time, and in any other case
			// the multi-draw layout is used.
			if (pack.pack.is_boss != 0
				&& pack.pack.mode_tm > 0
				&& pack.GetType(index) == (int)ShopPackData.PACK_BUTTON_TYPE.CP)
			{
				SetInterceptor(pack.pack);
			} 
			else if(pack.pack.high_low != null 
				&& (pack.pack.high_low.win_num > 0 || pack.pack.high_low.t_bonus_tm > 0))
			{
				SetHighLow(pack.pack);
			}
			else
			{
				SetMultiDraw(m_Pack.GetDrawCount(m_Index));
			}
		}
	}

	private void OnDestroy()
	{
		if (m_Pack != null)
		{
			m_Pack.m_Resource.m_Delegates.Remove(OnResourceChanged);
		}
	}

	/// <summary>
	/// Resource changes refresh the amounts. For normal packs, the multi-draw layout is rebuilt
	/// only when no countdown is active, so a running countdown layout is kept.
	/// </summary>
	private void OnResourceChanged(SIM_ResourceData resource)
	{
		if (m_Pack != null)
		{
			if (m_Pack.GetType(m_Index) == (int)ShopPackData.PACK_BUTTON_TYPE.CP_TICKET)
			{
				// CPチケットの場合
				m_Points1.SetPoint(m_Pack.GetTicketNum(m_Index));
				m_Points2.SetPoint(m_Pack.GetOwnPoint(m_Index));

				SetCPTicket();
			}
			else
			{
				// 通常のガチャの場合
				m_Points.SetPoint(m_Pack.GetOwnPoint(m_Index));

				// multiも更新
				if (m_ModeTM <= 0)
				{
					SetMultiDraw(m_Pack.GetDrawCount(m_Index));
				}
			}
		}
	}

	public int GetGachaType()
	{
		if (m_Pack == null)
		{
			// Returns 0 before SetButtonInfo has assigned a pack.
			return 0;
		}
		return m_Pack.GetType(m_Index);
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ガチャの実行結果を表示する
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void SetGachaResponse(SIM_ShopPackGachaExec data)
	{
		if (m_Pack.GetType(m_Index) == (int)ShopPackData.PACK_BUTTON_TYPE.CP_TICKET)
		{
			// CPチケットの場合
			m_Points1.SetPoint(data.ticket_num);
			m_Points2.SetPoint(data.resource.cp);

			SetCPTicket();
		}
		else
		{
			// それ以外の場合
			int point = 0;

			// ガチャタイプにより表示ポイントを変更する
			switch ( GetGachaType() )
			{
			case (int)ShopPackData.PACK_BUTTON_TYPE.TICKET:
			case (int)ShopPackData.PACK_BUTTON_TYPE.SPECIAL_TICKET:
			case (int)ShopPackData.PACK_BUTTON_TYPE.SPECIAL_DIG:
			// The ticket types and any unlisted type show the ticket count from the response.
			default:
				point = data.ticket_num;
				break;
			case (int)ShopPackData.PACK_BUTTON_TYPE.CRYSTAL:
				point = data.resource.crystal;
				break;
			case (int)ShopPackData.PACK_BUTTON_TYPE.CP:
				point = data.resource.cp;
				break;
			}
			m_Points.SetPoint( point );

			// The next multi-draw count from the response rebuilds the layout and ends any
			// countdown.
			SetMultiDraw(data.next_multi_num);
		}
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ガチャの実行結果を表示する
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void SetGachaResponse(SIM_ShopPackGachaSelectionExec data)
	{
		// For CP ticket packs, only the owned amount is updated from a selection result.
		if (m_Pack.GetType(m_Index) == (int)ShopPackData.PACK_BUTTON_TYPE.CP_TICKET)
		{
			// CPチケットの場合
			m_Points2.SetPoint(data.resource.cp);
		}
		else
		{
			// それ以外の場合
			int point = 0;

			// ガチャタイプにより表示ポイントを変更する
			switch ( GetGachaType() )
			{
			case (int)ShopPackData.PACK_BUTTON_TYPE.TICKET:
			case (int)ShopPackData.PACK_BUTTON_TYPE.SPECIAL_TICKET:
			case (int)ShopPackData.PACK_BUTTON_TYPE.SPECIAL_DIG:
				// The ticket types and unlisted types leave the point value at 0.
				break;
			case (int)ShopPackData.PACK_BUTTON_TYPE.CRYSTAL:
				point = data.resource.crystal;
				break;
			case (int)ShopPackData.PACK_BUTTON_TYPE.CP:
				point = data.resource.cp;
				break;
			default:
				break;
			}
			m_Points.SetPoint( point );
		}
	}

}
