using UnityEngine;

/// <summary>
/// Root of a shop dialog (confirm, message, CP lacking, history...): the OK, Cancel and Close
/// buttons of the GenericWindow under it, and the back key as Close, call the matching delegate
/// once; then the dialog removes itself.
/// </summary>
[AddComponentMenu("")]
public class ShopGenericWindowScript : MonoBehaviour
{
	public delegate void Callback();

	public Callback DlgtOnOK;
	public Callback DlgtOnCancel;
	public Callback DlgtOnClose;

	// Set by the first button; later taps and the back key are ignored.
	protected bool m_Done = false;

	private void Awake()
	{
		// A new back-key level so the back key reaches this dialog first; OnDestroy removes it.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}

	private void Start()
	{
		// The buttons are wired in Start, after the window under this object has been set up.
		GenericWindow window = GetComponentInChildren<GenericWindow>();
		if (window != null)
		{
			SetInvokeMethod(window.m_OkButton, "TapOK");
			SetInvokeMethod(window.m_CancelButton, "TapCancel");
			SetInvokeMethod(window.m_CloseButtonObject, "TapClose");
		}
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}

	private void SetInvokeMethod(GameObject obj, string method)
	{
		if (obj == null) { return; }

		UIButton button = obj.GetComponent<UIButton>();
		if (button == null) { return; }

		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = method;
	}

	private void Finish(Callback callback)
	{
		if (m_Done)
		{
			return;
		}
		m_Done = true;

		if (callback != null)
		{
			callback();
		}
		// The delegate may already have destroyed the dialog; destroying it again does nothing.
		Destroy(gameObject);
	}

	public void TapOK()
	{
		Finish(DlgtOnOK);
	}

	public void TapCancel()
	{
		Finish(DlgtOnCancel);
	}

	public void TapClose()
	{
		Finish(DlgtOnClose);
	}
}
