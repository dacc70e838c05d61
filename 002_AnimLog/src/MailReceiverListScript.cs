using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The recipients window of the mail viewer ("SIM/Mail/MailReceiverListPrefab"): the sender and
/// every To, Cc and Bcc address, one text a list. The lists handed in are the window's own copies.
/// </summary>
public class MailReceiverListScript : MonoBehaviour {
	public SpriteText	m_FromText;
	public SpriteText	m_ToText;
	public SpriteText	m_CcText;
	public SpriteText	m_BccText;

	private System.Action	m_CloseAction;

	/// <summary>
	/// addressList is the player's address book; this window only shows the addresses. The back
	/// key closes the window.
	/// </summary>
	public void OpenWindow(List<string> addressList, string fromAddress, List<string> toAddressList,
		List<string> ccAddressList, List<string> bccAddressList, System.Action closeAction) {

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);

		m_CloseAction = closeAction;

		m_FromText.Text = fromAddress;
		m_ToText.Text = join(toAddressList);
		m_CcText.Text = join(ccAddressList);
		m_BccText.Text = join(bccAddressList);
	}

	// One address a line.
	private static string join(List<string> list) {
		return string.Join("\n", list.ToArray());
	}

	private void TapClose() {
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();

		if(m_CloseAction != null) {
			m_CloseAction();
		}
		Destroy(gameObject);
	}
}
