using UnityEngine;

/// <summary>
/// The message window of the City's UI (SimUI.m_SimWindow): one GenericWindow that is opened with
/// a text and its buttons, and whose OK and Cancel buttons call the methods the caller sets with
/// SetOkButtonMethodToInvoke / SetCancelButtonMethodToInvoke. Setting them again replaces them;
/// Open clears them, so each opening is answered by the caller that opened it.
/// </summary>
public class SimWindow : MonoBehaviour
{
	public GenericWindow m_Window = null;

	private bool m_IsOpen = false;

	private MonoBehaviour m_OkScript = null;
	private string m_OkMethod = string.Empty;
	private MonoBehaviour m_CancelScript = null;
	private string m_CancelMethod = string.Empty;

	public bool IsOpen()
	{
		return m_IsOpen;
	}

	public void Open(string text, GenericWindow.WINDOW_BUTTON_TYPE type, bool close_button = false)
	{
		m_OkScript = null;
		m_OkMethod = string.Empty;
		m_CancelScript = null;
		m_CancelMethod = string.Empty;

		if (m_Window != null)
		{
			m_Window.m_Text = text;
			m_Window.m_ButtonType = type;
			m_Window.m_IsCloseButton = close_button;
			// The window's buttons answer to this script, which passes the tap on.
			SetInvokeMethod(m_Window.m_OkButton, "PushOkButton");
			SetInvokeMethod(m_Window.m_CancelButton, "TapCancel");
			SetInvokeMethod(m_Window.m_CloseButtonObject, "TapCancel");
			m_Window.Open();
		}
		m_IsOpen = true;
	}

	public void Close()
	{
		if (m_Window != null)
		{
			m_Window.Close();
		}
		m_IsOpen = false;
	}

	public void SetOkButtonMethodToInvoke(MonoBehaviour script, string method)
	{
		m_OkScript = script;
		m_OkMethod = method;
	}

	public void SetCancelButtonMethodToInvoke(MonoBehaviour script, string method)
	{
		m_CancelScript = script;
		m_CancelMethod = method;
	}

	/// <summary>The OK button: calls the OK method.</summary>
	public void PushOkButton()
	{
		CallMethod(m_OkScript, m_OkMethod);
	}

	// The Cancel and close buttons.
	private void TapCancel()
	{
		PushCancelButton();
		CallCancelMethod();
	}

	/// <summary>The press of the Cancel button: plays the cancel sound.</summary>
	public void PushCancelButton()
	{
		GameObject se = SEManager.GetSEInstance("SE_00_CANCEL");
		if (se != null)
		{
			AudioSource source = se.GetComponent<AudioSource>();
			if (source != null)
			{
				source.Play();
			}
		}
	}

	/// <summary>Calls the cancel method, as the Cancel button does (used for the back key).</summary>
	public void CallCancelMethod()
	{
		CallMethod(m_CancelScript, m_CancelMethod);
	}

	private void CallMethod(MonoBehaviour script, string method)
	{
		if (script != null && !string.IsNullOrEmpty(method))
		{
			script.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void SetInvokeMethod(GameObject obj, string method)
	{
		if (obj == null)
		{
			return;
		}
		UIButton button = obj.GetComponent<UIButton>();
		if (button == null)
		{
			return;
		}
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = method;
	}
}
