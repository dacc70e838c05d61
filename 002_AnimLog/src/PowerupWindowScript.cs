/*
 * A confirmation window for a power-up. Set fills in the count, the points with any percentage
 * bonus applied, and two optional warning lines. Start routes the back action to TapCancel through
 * QuitManager. Each tap handler unregisters that route and records its choice in m_InnerStatus.
 * Update then copies the choice to the public Status only after 0.25 seconds have built up, so
 * callers polling Status see NONE until then.
 */
using UnityEngine;

public class PowerupWindowScript : MonoBehaviour
{
	public enum STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE,
	}

	public SpriteText m_WarningStrengthText;
	public SpriteText m_WarningRareText;
	public SpriteText m_ConfirmCountText;
	public SpriteText m_BlacksmithText;
	public SpriteText m_ConfirmPointText;

	protected STATUS m_Status;
	public STATUS Status
	{
		get { return m_Status; }
	}

	private STATUS m_InnerStatus;
	private float m_Timer;

	void Awake()
	{
		// The warnings start blank and stay blank until Set is called with rarity or strength
		// true.
		m_WarningStrengthText.Text = string.Empty;
		m_WarningRareText.Text = string.Empty;

		m_Status = STATUS.NONE;
		m_InnerStatus = STATUS.NONE;
	}


	// Use this for initialization
	void Start()
	{
		QuitManager.RegisterBackDelegate(TapCancel);
	}

	private void TapOK()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		m_InnerStatus = STATUS.OK;
	}

	private void TapCancel()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		m_InnerStatus = STATUS.CANCEL;
	}

	private void TapClose()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		m_InnerStatus = STATUS.CLOSE;
	}

	public void Set(int count, int point, int iPercentage, bool rarity, bool strength)
	{
		m_ConfirmCountText.Text = MLTable.GetString(2146) + " " + count.ToString();

		string strWork = MLTable.GetString(733/*鍛冶ボーナス*/);
		if (iPercentage == 0)
		{
			m_BlacksmithText.Text = string.Format("{0} {1}", strWork, MLTable.GetString(3006));
			m_ConfirmPointText.Text = string.Format("{0} {1}", MLTable.GetString(2147), point.ToString());
		}
		else
		{
			// With iPercentage 50, fCalc is 1.5, and 10 points become 15. With 33, fCalc is 1.33,
			// and 10 points give 13.3, which is floored to 13.
			float fCalc = 1 + iPercentage / 100f;
			int iPoint = Mathf.FloorToInt(point * fCalc);
			m_BlacksmithText.Text = string.Format("{0} ×{1}", strWork, fCalc);
			// This shows the base points, the multiplier and the floored result, so the player
			// sees how the total was derived.
			m_ConfirmPointText.Text = string.Format("{0} {1}×{2}{3}{4}", MLTable.GetString(2147), point, fCalc, MLTable.GetString(2158), iPoint);
		}

		if (rarity)
		{
			m_WarningRareText.Text = MLTable.GetString(2149);
		}
		else
		{
			m_WarningRareText.Text = string.Empty;
		}

		if (strength)
		{
			m_WarningStrengthText.Text = MLTable.GetString(2148);
		}
		else
		{
			m_WarningStrengthText.Text = string.Empty;
		}
	}

	void Update()
	{
		if (m_InnerStatus == STATUS.NONE)
		{
			return;
		}

		// The timer counts only after a choice exists, and it is never reset.
		m_Timer += Time.deltaTime;
		if (m_Timer < 0.25f)
		{
			return;
		}

		// This is assigned again on every later frame, so Status keeps the first recorded choice
		// unless another tap changes m_InnerStatus.
		m_Status = m_InnerStatus;
	}
}
