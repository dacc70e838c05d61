using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the mail box list ("SIM/Mail/MailBoxListItemPrefab"): the other party's address,
/// the subject, the unread and protect marks and a check box. The check box marks the row for the
/// box's add-address, protect, read and delete actions; tapping the row fetches the whole mail
/// and opens it in the viewer (MailShowWindowScript).
/// </summary>
public class MailListItemScript : MonoBehaviour {
	// The box id of sent mail (MailBoxScript); there a row names the recipient, elsewhere the
	// sender.
	private const int c_SentMailBoxId = 2;

	public UIStateToggleBtn	m_CheckBox;
	public SimpleSprite		m_AddressSprite;
	public SimpleSprite		m_SubjectSprite;
	public GameObject		m_UnreadMark;
	public GameObject		m_ProtectMark;

	private MailBoxScript	m_MailBox;
	/// <summary>
	/// Folder-wide position of the mail, handed to the viewer and back to the box on close.
	/// </summary>
	private int				m_Index;
	private int				m_Total;
	private List<string>	m_AddressList;
	private int				m_MailBoxId;
	private MailParser.Mail	m_Mail;

	/// <summary>
	/// Sets the row up for one mail and queues its two texts on the box's shared font; the box
	/// writes every row's text in one pass after all rows are added.
	/// </summary>
	public void Initialize(MailBoxScript mailBox, int index, int total, List<string> addressList, int mailBoxId,
		MailParser.Mail mail, SharedSystemFont3Script sharedSystemFont, TextWriterScript textWriter) {

		m_MailBox = mailBox;
		m_Index = index;
		m_Total = total;
		m_AddressList = addressList;
		m_MailBoxId = mailBoxId;
		m_Mail = mail;

		m_CheckBox.SetToggleState("OFF");
		m_UnreadMark.SetActive(mail.open_flg == 0);
		m_ProtectMark.SetActive(IsProtect());

		MailCreateSystemFontObject.Setup(m_AddressSprite.gameObject, 256.0f, 32.0f, GetAddress(), Color.black,
			FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE, sharedSystemFont, textWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));
		MailCreateSystemFontObject.Setup(m_SubjectSprite.gameObject, 512.0f, 32.0f, HTMLUtility.RestoreHTMLSPCharacter(mail.subject), Color.black,
			FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE, sharedSystemFont, textWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));
	}

	public int GetMailId() {
		return m_Mail.mail_id;
	}

	public bool IsCheckBoxOn() {
		return m_CheckBox.StateNum == m_CheckBox.GetStateIndex("ON");
	}

	public bool IsProtect() {
		return m_Mail.protect_flg != 0;
	}

	/// <summary>
	/// The other party: the recipient of sent mail, the sender of received and auction mail.
	/// </summary>
	public string GetAddress() {
		if(m_MailBoxId == c_SentMailBoxId) {
			return m_Mail.to;
		}
		return m_Mail.from;
	}

	/// <summary>
	/// Fetches the mail and opens the viewer. The box stays locked while the mail is fetched and
	/// viewed; closing the viewer rebuilds the box's list at the last viewed mail, which unlocks
	/// it.
	/// </summary>
	private void TapMail() {
		if(m_MailBox.IsLock()) {
			return;
		}
		m_MailBox.Lock();

		System.Action<Dictionary<string, object>> successAction = (dict) => {
			MailParser.MailMessage message = new MailParser.MailMessage(dict);
			// ローカルの未読フラグを同期しておく
			m_Mail.open_flg = 1;
			openShowWindow(message);
		};
		System.Action<Dictionary<string, object>> failureAction = (dict) => {
			m_MailBox.Unlock();
		};
		ServerWebRequest.ErrorDelegate errorDelegate = (type, isFatal) => {
			m_MailBox.Unlock();
		};
		new MailUpdater.MailShowMessage(errorDelegate, successAction, failureAction, m_MailBoxId, m_Mail.mail_id);
	}

	private void openShowWindow(MailParser.MailMessage message) {
		Object prefab = ResourceManager.Load("SIM/Mail/MailShowWindowPrefab");
		GameObject go = Instantiate(prefab) as GameObject;

		SceneManager.AppendSceneRoot(go);
		MailShowWindowScript script = go.GetComponent<MailShowWindowScript>();

		// The box is told the last viewed index, which may belong to another row of another
		// page, so the action holds only the box.
		MailBoxScript mailBox = m_MailBox;
		System.Action<int> closeAction = (index) => {
			mailBox.CloseShowWindow(index);
			mailBox.Unlock();
		};

		script.OpenWindow(m_MailBox, m_Index, m_Total, m_MailBoxId, m_Mail.mail_id, m_AddressList, m_MailBoxId != c_SentMailBoxId,
			message.from, message.to_list, message.cc_list, message.bcc_list, message.subject, message.body, closeAction);
	}
}
