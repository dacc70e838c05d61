using UnityEngine;

[AddComponentMenu("")]
public class AllianceWindowBaseScript : MonoBehaviour
{
	/// <summary>
	/// Result of a dialog. NONE means no choice yet, and callers poll Status until it leaves NONE.
	/// </summary>
	public enum
	STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE,
		// Names callers give the state before any choice (the window is still open).
		INIT = NONE,
		OPEN = NONE,
		MAX = NONE
	};
	protected float m_Timer;		// Wait 0.25 seconds
	protected STATUS
	m_InnerStatus;		// Wait 0.25 seconds, after then Update m_Status
	protected STATUS
	m_Status;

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
		
		//戻るボタンと被りそうなこともあるので
		QuitManager.PushBackDelegate();
		// While this window lives, the back button acts as TapClose. OnDestroy unregisters it and
		// pops the pushed delegate.
		QuitManager.RegisterBackDelegate(TapClose);
		
		GenericWindow gwin = GetComponentInChildren<GenericWindow>();
		if(gwin!=null)
		{
			Centering(gwin);
		}
	}

	void
	OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		
		//pushしてあるデリゲートをpop
		QuitManager.PopBackDelegate();
	}

	void
	Centering(GenericWindow window)
	{
		// Centres the text area in the window. For example, a width of 400 and a text width of 300
		// give x = 50. y is negated.
		window.m_SystemFontSpriteOffset.x = (window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x) / 2.0f;
		window.m_SystemFontSpriteOffset.y = -(window.m_WindowSize.y - window.m_SystemFontSprite.m_TextAreaSize.y) / 2.0f;
	}

	// Called from inspector
	void
	TapOK()
	{
		// Only the first tap counts. Later taps are ignored for the rest of the window's life.
		if (m_InnerStatus != STATUS.NONE) {
			return;
		}
		m_InnerStatus = STATUS.OK;
		m_Timer = 0;
	}

	// Called from inspector
	void
	TapCancel()
	{
		if (m_InnerStatus != STATUS.NONE) {
			return;
		}
		m_InnerStatus = STATUS.CANCEL;
		m_Timer = 0;
	}

	// Called from inspector
	void
	TapClose()
	{
		if (m_InnerStatus != STATUS.NONE) {
			return;
		}
		m_InnerStatus = STATUS.CLOSE;
		m_Timer = 0;
	}

	// To spend some time to judge it
	void
	Update()
	{
		if (m_InnerStatus == STATUS.NONE) {
			return;
		}

		m_Timer += Time.deltaTime;
		// Status is published 0.25 seconds after the tap, about 15 frames at 60 fps.
		if (m_Timer < 0.25f) {
			return;
		}

		m_Status = m_InnerStatus;
	}
}
