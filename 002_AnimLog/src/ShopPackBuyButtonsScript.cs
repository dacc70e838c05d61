using UnityEngine;

/// <summary>
/// The draw buttons of the selected pack (one per purchase option, g1..g3). A tap hands the pack
/// and the option to the pack page (a box pack goes to its box flow), and moves the shop tutorial
/// from the draw button to the confirm step.
/// </summary>
[AddComponentMenu("")]
public class ShopPackBuyButtonsScript : MonoBehaviour
{
	public ShopPackAppScript			m_PackScript;
	public ShopBuyPackButtonScript[]	m_Buttons;			// ボタン1～3

	protected ShopPackData	m_Pack;
	protected GameObject	m_TutorialArrow;

	/// <summary>
	/// Shows a button for each option the pack has, and the tutorial arrow while the tutorial waits
	/// for the draw button.
	/// </summary>
	public void SetPack(ShopPackData pack)
	{
		m_Pack = pack;
		HideTutorialArrow();
		if (m_Buttons == null)
		{
			return;
		}
		for (int i = 0; i < m_Buttons.Length; i++)
		{
			if (m_Buttons[i] == null)
			{
				continue;
			}
			bool use = (pack != null && pack.GetType(i) != CPUtil.TICKET_TYPE.NONE);
			m_Buttons[i].gameObject.SetActive(use);
			if (use)
			{
				m_Buttons[i].SetButtonInfo(pack, i);
			}
		}

		if (m_PackScript != null && m_PackScript.TutorialStep == ShopPackAppScript.TUTORIAL_STEP.PUSH_DRAW_BUTTON)
		{
			ShowTutorialArrow();
		}
	}

	/// <summary>
	/// Points the tutorial arrow at the button of the tutorial option (the first button when the
	/// pack has none).
	/// </summary>
	public void ShowTutorialArrow()
	{
		HideTutorialArrow();
		UIButton button = GetButton(TutorialIndex());
		if (button == null)
		{
			return;
		}
		m_TutorialArrow = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
		if (m_TutorialArrow == null)
		{
			return;
		}
		m_TutorialArrow.transform.parent = button.transform;
		Vector3 pos = new Vector3();
		pos.y = button.height / 2.0f;
		pos.z = -0.1f;
		m_TutorialArrow.transform.localPosition = pos;
	}

	private void HideTutorialArrow()
	{
		if (m_TutorialArrow != null)
		{
			Destroy(m_TutorialArrow);
			m_TutorialArrow = null;
		}
	}

	private int TutorialIndex()
	{
		if (m_Pack != null && m_Buttons != null)
		{
			for (int i = 0; i < m_Buttons.Length; i++)
			{
				if (m_Pack.TutorialPack(i))
				{
					return i;
				}
			}
		}
		return 0;
	}

	private UIButton GetButton(int index)
	{
		if (m_Buttons == null || index < 0 || index >= m_Buttons.Length || m_Buttons[index] == null)
		{
			return null;
		}
		return m_Buttons[index].GetComponent<UIButton>();
	}

	/// <summary>
	/// Shows the result of a draw on the buttons of that option type.
	/// </summary>
	public void SetGachaResponse(int type, SIM_ShopPackGachaExec data)
	{
		if (m_Buttons == null || data == null)
		{
			return;
		}
		for (int i = 0; i < m_Buttons.Length; i++)
		{
			if (m_Buttons[i] != null && m_Buttons[i].gameObject.activeSelf && m_Buttons[i].GetGachaType() == type)
			{
				m_Buttons[i].SetGachaResponse(data);
			}
		}
	}

	public void SetGachaResponse(int type, SIM_ShopPackGachaSelectionExec data)
	{
		if (m_Buttons == null || data == null)
		{
			return;
		}
		for (int i = 0; i < m_Buttons.Length; i++)
		{
			if (m_Buttons[i] != null && m_Buttons[i].gameObject.activeSelf && m_Buttons[i].GetGachaType() == type)
			{
				m_Buttons[i].SetGachaResponse(data);
			}
		}
	}

	private void Tapped(int index)
	{
		if (m_Pack == null || m_PackScript == null)
		{
			return;
		}

		if (m_PackScript.TutorialStep == ShopPackAppScript.TUTORIAL_STEP.PUSH_DRAW_BUTTON)
		{
			HideTutorialArrow();
			m_PackScript.TutorialStep = ShopPackAppScript.TUTORIAL_STEP.PUSH_CONFIRM_OK;
		}

		// A box pack is drawn in its own window, where the option is chosen.
		if (m_Pack.pack.is_box != 0)
		{
			m_PackScript.OnTappedBox(m_Pack);
			return;
		}
		m_PackScript.OnTapped(m_Pack, index);
	}

	private void TapButton1()
	{
		Tapped(0);
	}

	private void TapButton2()
	{
		Tapped(1);
	}

	private void TapButton3()
	{
		Tapped(2);
	}
}
