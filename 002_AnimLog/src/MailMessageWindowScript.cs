using UnityEngine;
using System;

/// <summary>
/// The mail box's question and notice window ("SIM/Mail/MailMessageWindowPrefab"): asks before the
/// checked mails are added to the address book, marked read or deleted, and tells after a delete
/// that protected mail was kept.
/// </summary>
public class MailMessageWindowScript : MonoBehaviour
{
	public enum MessageType
	{
		AddressAdd,		// add the checked mails' addresses to the address book?
		Read,			// mark the checked mails read?
		Delete,			// delete the checked mails?
		Protect,		// protected mail was not deleted (a notice, OK only)
	}

	// The language-table row of each message, by MessageType; set on the prefab.
	public ushort[]	m_MessageTextId = new ushort[0];

	private Action m_YesAction;
	private Action m_NoAction;

	private GameObject m_GenericWindow;

	/// <summary>
	/// Yes / No for the questions, a single OK for the Protect notice (which calls yesAction).
	/// The back key acts as No; OnDestroy undoes the back-key frame.
	/// </summary>
	public void OpenWindow(MessageType messageType, Action yesAction, Action noAction)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapNo);

		m_YesAction = yesAction;
		m_NoAction = noAction;

		UnityEngine.Object obj = ResourceManager.Load("Window/GenericWindow");
		m_GenericWindow = (UnityEngine.Object.Instantiate(obj) as GameObject);
		m_GenericWindow.transform.parent = transform;
		m_GenericWindow.transform.position = transform.position;

		string text = string.Empty;
		if((int)messageType < m_MessageTextId.Length) {
			text = MLTable.GetString(m_MessageTextId[(int)messageType]);
		}

		bool question = (messageType != MessageType.Protect);

		GenericWindow genericWindow = m_GenericWindow.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(552.0f, 330.0f);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = question ? GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL : GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		genericWindow.m_IsCloseButton = false;
		genericWindow.m_Text = text;

		// ok
		UIButton okButton = m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "TapYes";

		// cancel
		if(question) {
			UIButton cancelButton = m_GenericWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
			cancelButton.scriptWithMethodToInvoke = this;
			cancelButton.methodToInvoke = "TapNo";
		}
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapNo);
		QuitManager.PopBackDelegate();
	}

	private void TapYes()
	{
		if(m_YesAction != null) {
			m_YesAction();
		}
		Destroy(gameObject);
	}

	private void TapNo()
	{
		if(m_NoAction != null) {
			m_NoAction();
		}
		Destroy(gameObject);
	}
}
