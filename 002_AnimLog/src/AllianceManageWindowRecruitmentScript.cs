using UnityEngine;

/// <summary>
/// The dialog choosing the alliance's recruiting state. One button a state; the first tap (or the
/// back action, as CLOSE) is published as Status 0.25 seconds later, like the other alliance
/// windows.
/// </summary>
[AddComponentMenu("")]
public class AllianceManageWindowRecruitmentScript : MonoBehaviour
{
	/// <summary>
	/// NONE while no choice is made. The states come in the order of the server's flag (0 wait,
	/// 1 recruiting, 2 refusing, 3 invitation only).
	/// </summary>
	public enum
	STATUS
	{
		NONE,
		WAIT,
		RECRUITMENT,
		REJECTION,
		WAIT_INVITATION,
		CLOSE
	};
	protected float		m_Timer;
	protected STATUS	m_InnerStatus;
	protected STATUS	m_Status;

	//	Properties--------------------------------
	public STATUS
	Status
	{
		get { return m_Status; }
	}

	//	Member Method-----------------------------
	void
	Awake()
	{
		m_InnerStatus = STATUS.NONE;
		m_Status = STATUS.NONE;

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}

	void
	OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}

	// Only the first choice counts.
	void
	Select(STATUS status)
	{
		if (m_InnerStatus != STATUS.NONE) {
			return;
		}
		m_InnerStatus = status;
		m_Timer = 0;
	}

	// Called from inspector
	void TapWait()				{ Select(STATUS.WAIT); }
	void TapRecruitment()		{ Select(STATUS.RECRUITMENT); }
	void TapRejection()			{ Select(STATUS.REJECTION); }
	void TapWaitInvitation()	{ Select(STATUS.WAIT_INVITATION); }
	void TapClose()				{ Select(STATUS.CLOSE); }

	void
	Update()
	{
		if (m_InnerStatus == STATUS.NONE) {
			return;
		}

		m_Timer += Time.deltaTime;
		if (m_Timer < 0.25f) {
			return;
		}

		m_Status = m_InnerStatus;
	}
}
