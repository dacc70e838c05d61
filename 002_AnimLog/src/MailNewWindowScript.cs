using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The compose window ("SIM/Mail/MailNewWindowPrefab"), for a new mail, a reply or a forward:
/// To, Cc and Bcc fields (addresses separated by ","), a subject and a body, and the address book
/// as buttons that add their address to To. Sending closes the window with true, closing it
/// without sending with false.
/// </summary>
public class MailNewWindowScript : MonoBehaviour {
	public UITextField	m_ToField;
	public UITextField	m_CcField;
	public UITextField	m_BccField;
	public UITextField	m_SubjectField;
	public UITextField	m_BodyField;
	public UIScrollList	m_AddressBookScrollList;
	// A row of the address book: a button whose text is the address.
	public GameObject	m_AddressItemPrefab;

	private int				m_SourceMailBoxId;
	private int				m_SourceMailId;
	private System.Action<bool>	m_CloseAction;
	// Set while the mail is being sent.
	private bool			m_Lock = false;

	/// <summary>
	/// sourceMailBoxId and sourceMailId name the mail replied to or forwarded (-1 for a new
	/// mail); they go with the send request.
	/// </summary>
	public void OpenWindow(List<string> addressList, List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList,
		string subject, string body, int sourceMailBoxId, int sourceMailId, System.Action<bool> closeAction) {

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);

		m_SourceMailBoxId = sourceMailBoxId;
		m_SourceMailId = sourceMailId;
		m_CloseAction = closeAction;

		m_ToField.Text = string.Join(",", toAddressList.ToArray());
		m_CcField.Text = string.Join(",", ccAddressList.ToArray());
		m_BccField.Text = string.Join(",", bccAddressList.ToArray());
		m_SubjectField.Text = subject;
		m_BodyField.Text = body;

		foreach(string address in addressList) {
			GameObject obj = Instantiate(m_AddressItemPrefab) as GameObject;
			UIButton button = obj.GetComponent<UIButton>();
			button.Text = address;
			string target = address;
			button.SetInputDelegate((ref POINTER_INFO ptr) => {
				if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
					addToAddress(target);
				}
			});
			m_AddressBookScrollList.AddItem(obj);
		}
	}

	// The addresses of a field, blanks around them dropped, empty ones skipped.
	private static List<string> splitAddress(string text) {
		List<string> list = new List<string>();
		foreach(string item in text.Split(',')) {
			string address = item.Trim();
			if(address.Length > 0 && !list.Contains(address)) {
				list.Add(address);
			}
		}
		return list;
	}

	// Appends the address to To unless a field already holds it or To is full.
	private void addToAddress(string address) {
		List<string> toList = splitAddress(m_ToField.Text);
		if(toList.Contains(address) || splitAddress(m_CcField.Text).Contains(address) || splitAddress(m_BccField.Text).Contains(address)) {
			return;
		}
		if(toList.Count >= MailCommonDefine.c_AddressSendMax) {
			return;
		}
		toList.Add(address);
		m_ToField.Text = string.Join(",", toList.ToArray());
	}

	private void TapSend() {
		if(m_Lock) {
			return;
		}
		m_Lock = true;

		System.Action<Dictionary<string, object>> successAction = (dict) => {
			close(true);
		};
		System.Action<Dictionary<string, object>> failureAction = (dict) => {
			m_Lock = false;
		};
		ServerWebRequest.ErrorDelegate errorDelegate = (type, isFatal) => {
			m_Lock = false;
		};
		new MailUpdater.MailSendMessage(errorDelegate, successAction, failureAction,
			splitAddress(m_ToField.Text), splitAddress(m_CcField.Text), splitAddress(m_BccField.Text),
			m_SubjectField.Text, m_BodyField.Text, m_SourceMailBoxId, m_SourceMailId);
	}

	private void TapClose() {
		if(m_Lock) {
			return;
		}
		close(false);
	}

	private void close(bool sent) {
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();

		if(m_CloseAction != null) {
			m_CloseAction(sent);
		}
		Destroy(gameObject);
	}
}
