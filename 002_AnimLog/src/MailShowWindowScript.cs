/*
 * Shows one mail in a window and sends its buttons to reply, reply-all, forward, recipient list,
 * translation, profile, map jump and paging. OpenWindow stores the mail, draws the From, To and
 * Subject strings into a shared system-font area through the text writer, sets the body with
 * coordinate links, and builds the background frame. UpdateWindow redraws the same window for
 * another mail and keeps the frame, font object, close action and back-key registration. The
 * handlers that check m_Lock ignore taps while a popup or map jump is pending, and each popup's
 * close callback clears it. While a popup is open, the window is moved 1000 units back along z and
 * the body is hidden; both are restored on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailShowWindowScript : MonoBehaviour {
	public UICommon		m_UiCommon;
	public GameObject	m_SharedSystemFont3Prefab;
	public Transform	m_TitleTransform;
	public SpriteText	m_TitleText;
	public SpriteText	m_OtherNumText;
	public SimpleSprite	m_AddressSprite;
	public SimpleSprite	m_Address2Sprite;
	public SimpleSprite	m_SubjectSprite;
	public TextWriterScript	m_TextWriter;
	public WebText		m_MessageWebText;
	public UIButton		m_ProfileButton;
	public SpriteText	m_NumText;

	private int			m_MailBoxId;
	private int			m_MailId;
	/// <summary>
	/// Passed unchanged to the new-mail and receiver-list popups. This class never reads the
	/// entries itself.
	/// </summary>
	private List<string> m_AddressList;
	private string		m_FromAddress = string.Empty;
	private string		m_ToAddress = string.Empty;
	/// <summary>
	/// Full recipient lists are kept for reply-all and the receiver list. m_ToAddress holds only
	/// the first entry or the placeholder text.
	/// </summary>
	private List<string> m_ToAddressList;
	private List<string> m_CcAddressList;
	private List<string> m_BccAddressList;
	private string		m_SubjectText = string.Empty;
	private string		m_MessageText = string.Empty;
	/// <summary>
	/// Receives m_Index when the window closes, so after paging the caller learns which mail was
	/// showing last.
	/// </summary>
	private System.Action<int>	m_CloseAction;
	private SharedSystemFont3Script	m_SharedSystemFont;
	private bool		m_Lock = false;
	private MailBoxScript	m_MailBox;
	/// <summary>
	/// Zero-based position of the shown mail. It is displayed as m_Index + 1 of m_Total.
	/// </summary>
	private int			m_Index;
	private int			m_Total;

	/// <summary>
	/// Routes coordinate links in the body to LocationLink. It also puts the title at y equal to
	/// the standard orthographic size, which is the top edge of a view centred on y 0.
	/// </summary>
	private void Awake() {
		m_MessageWebText.m_dlgtLocationLink = LocationLink;
		
		float windowOrthograhicSize = AppGlobal.GetStandardOrthographicSize();
		m_TitleTransform.position = new Vector3(m_TitleTransform.position.x, windowOrthograhicSize, m_TitleTransform.position.z);
	}

	/// <summary>
	/// Must run once after instantiation and before any tap handler, because it sets every field
	/// those handlers read.
	/// </summary>
	public void OpenWindow(MailBoxScript mailBox, int index, int total, int mailBoxId, int mailId, List<string> addressList, bool fromMode, string fromAddress,
		List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList,
		string subjectText, string messageText, System.Action<int> closeAction) {

		// Saves the current back handler and registers TapBack so the back key closes this window.
		// CloseWindow undoes both steps in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapBack);

		ushort titleMLTableID = 0;
		if(fromMode) {
			titleMLTableID = 1815;
		}
		else {
			titleMLTableID = 1863;
		}
		
		// 送信相手を書き換え
		string toAddress = string.Empty;
		// The counter starts hidden, so a single recipient shows none. With 3 recipients, the
		// first is shown and "[NUMBER_01]" becomes 2. A null or empty list shows a table string
		// instead of an address.
		m_OtherNumText.gameObject.SetActive(false);
		if(toAddressList != null && toAddressList.Count > 0) {
			toAddress = toAddressList[0];
			if(toAddressList.Count >= 2) {
				m_OtherNumText.gameObject.SetActive(true);
				m_OtherNumText.Text = MLTable.GetString(1968).Replace("[NUMBER_01]", (toAddressList.Count - 1).ToString());
			}
		}
		else {
			toAddress = MLTable.GetString(1970);
		}

		m_MailBox = mailBox;
		m_Index = index;
		m_Total = total;
		m_MailBoxId = mailBoxId;
		m_MailId = mailId;
		m_AddressList = addressList;
		m_FromAddress = fromAddress;
		m_ToAddress = toAddress;
		m_ToAddressList = toAddressList;
		m_CcAddressList = ccAddressList;
		m_BccAddressList = bccAddressList;
		// Subject and body are stored after RestoreHTMLSPCharacter. The body is processed again
		// with ProcessHTMLSPCharacter before it reaches the WebText.
		m_SubjectText = HTMLUtility.RestoreHTMLSPCharacter(subjectText);
		m_MessageText = HTMLUtility.RestoreHTMLSPCharacter(messageText);

		m_CloseAction = closeAction;

		m_TitleText.Text = MLTable.GetString(titleMLTableID);

		// システムフォント用に書いた文字列を保存
		m_SharedSystemFont = createSharedSystemFont(512, 64);

		// システムフォントに書く
		// Fromアドレスのテキスト生成
		Color addressFontColor;
		// A sender equal to "SYSTEM" hides the profile button and is drawn in black. Any other
		// sender gets white text and the button.
		if(m_FromAddress.CompareTo("SYSTEM") == 0) {
			m_ProfileButton.gameObject.SetActive(false);
			addressFontColor = Color.black;
		}
		else {
			m_ProfileButton.gameObject.SetActive(true);
			addressFontColor = Color.white;
		}
		// From and To areas are 256x32, Subject is 512x32, all centre-aligned. The lambda tells
		// Setup which sprite component on the target object receives the rendered text.
		MailCreateSystemFontObject.Setup(m_AddressSprite.gameObject, 256.0f, 32.0f, m_FromAddress, addressFontColor,
			FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_SharedSystemFont, m_TextWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));
		// Toアドレスのテキスト生成
		MailCreateSystemFontObject.Setup(m_Address2Sprite.gameObject, 256.0f, 32.0f, m_ToAddress, Color.black,
			FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_SharedSystemFont, m_TextWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));
		// Subjectのテキスト生成
		MailCreateSystemFontObject.Setup(m_SubjectSprite.gameObject, 512.0f, 32.0f, m_SubjectText, Color.black,
			FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_SharedSystemFont, m_TextWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));

		// クリアしてから一度タグ生成で書く関係で１文字目のアニメーションが抜けてしまう不具合対応の為、
		// ここでメールタグなし書き込みのみを行う
		m_TextWriter.WriteText(true);
		// メッセージの設定
		m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_MessageText), m_MessageWebText.GetDefaultColorTag());
		m_MessageWebText.Show();

		// For example, index 0 with total 5 shows "1/5".
		m_NumText.Text = string.Format("{0}/{1}", m_Index + 1, m_Total);

		// The background frame is built only here. UpdateWindow leaves it in place.
		instantiateWindow();
	}
	
	/// <summary>
	/// Redraws for another mail without rebuilding the window. Mailbox id, address list, total,
	/// title and close action stay as OpenWindow set them.
	/// </summary>
	public void UpdateWindow(int index, int mailId, string fromAddress,
		List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList,
		string subjectText, string messageText) {

		m_Index = index;
		m_MailId = mailId;

		// 送信相手を書き換え
		string toAddress = string.Empty;
		m_OtherNumText.gameObject.SetActive(false);
		if(toAddressList != null && toAddressList.Count > 0) {
			toAddress = toAddressList[0];
			if(toAddressList.Count >= 2) {
				m_OtherNumText.gameObject.SetActive(true);
				m_OtherNumText.Text = MLTable.GetString(1968).Replace("[NUMBER_01]", (toAddressList.Count - 1).ToString());
			}
		}
		else {
			toAddress = MLTable.GetString(1970);
		}

		m_FromAddress = fromAddress;
		m_ToAddress = toAddress;
		m_ToAddressList = toAddressList;
		m_CcAddressList = ccAddressList;
		m_BccAddressList = bccAddressList;
		m_SubjectText = HTMLUtility.RestoreHTMLSPCharacter(subjectText);
		m_MessageText = HTMLUtility.RestoreHTMLSPCharacter(messageText);

		// If the font area exists, DestroyRect clears the rects written for the previous mail so
		// the new strings replace them.
		if(m_SharedSystemFont == null) {
			// システムフォント用に書いた文字列を保存
			m_SharedSystemFont = createSharedSystemFont(512, 64);
		}
		else {
			m_SharedSystemFont.DestroyRect();
		}

		// システムフォントに書く
		// Fromアドレスのテキスト生成
		Color addressFontColor;
		if(m_FromAddress.CompareTo("SYSTEM") == 0) {
			m_ProfileButton.gameObject.SetActive(false);
			addressFontColor = Color.black;
		}
		else {
			m_ProfileButton.gameObject.SetActive(true);
			addressFontColor = Color.white;
		}
		MailCreateSystemFontObject.Setup(m_AddressSprite.gameObject, 256.0f, 32.0f, m_FromAddress, addressFontColor,
			FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_SharedSystemFont, m_TextWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));
		// Toアドレスのテキスト生成
		MailCreateSystemFontObject.Setup(m_Address2Sprite.gameObject, 256.0f, 32.0f, m_ToAddress, Color.black,
			FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_SharedSystemFont, m_TextWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));
		// Subjectのテキスト生成
		MailCreateSystemFontObject.Setup(m_SubjectSprite.gameObject, 512.0f, 32.0f, m_SubjectText, Color.black,
			FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_SharedSystemFont, m_TextWriter, new System.Func<GameObject, SpriteRoot>((go) =>
			{
				return go.GetComponent<SimpleSprite>();
			}));

		// クリアしてから一度タグ生成で書く関係で１文字目のアニメーションが抜けてしまう不具合対応の為、
		// ここでメールタグなし書き込みのみを行う
		m_TextWriter.WriteText(true);
		// メッセージの設定
		m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_MessageText), m_MessageWebText.GetDefaultColorTag());
		m_MessageWebText.Show();

		// Uses the new index with the unchanged total.
		m_NumText.Text = string.Format("{0}/{1}", m_Index + 1, m_Total);
	}

	/// <summary>
	/// Releases the back key first, then reports the index, then destroys this GameObject. Children
	/// such as the font object and background frame are destroyed with it.
	/// </summary>
	private void CloseWindow() {
		QuitManager.UnregisterBackDelegate(TapBack);
		QuitManager.PopBackDelegate();
		
		if(m_CloseAction != null) {
			m_CloseAction(m_Index);
		}
		
		Destroy(gameObject);
	}


	/// <summary>
	/// Parents the font object to this window so it follows the z shifts and is destroyed along
	/// with the window.
	/// </summary>
	private SharedSystemFont3Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY) {
		GameObject go = Instantiate(m_SharedSystemFont3Prefab) as GameObject;

		SharedSystemFont3Script script = go.GetComponent<SharedSystemFont3Script>();
		script.Create(textAreaSizeX, textAreaSizeY);

		go.transform.parent = transform;
		go.transform.position = transform.position;

		return script;
	}

	/// <summary>
	/// The frame sits at offset (-80, 34, 0.5) from the window and is sized 784x496.
	/// </summary>
	private void instantiateWindow() {
		Object backWindowPrefab = ResourceManager.Load("Window/Window05");
		GameObject backWindowObject = Instantiate(backWindowPrefab) as GameObject;
		backWindowObject.transform.parent = transform;
		backWindowObject.transform.position = transform.position;
		backWindowObject.transform.Translate(-80.0f, 34.0f, 0.5f);
		NinePartsWindow backNinePartsWindow = backWindowObject.GetComponent<NinePartsWindow>();
		backNinePartsWindow.m_WindowSize = new Vector2(784.0f, 496.0f);
	}

	/// <summary>
	/// reply=true builds "Re:" with the sender in To; all=true also fills Cc. reply=false builds
	/// "Fwd:" with empty recipient lists. Bcc is never filled here.
	/// </summary>
	private void instantiateMailNewWindow(bool reply, bool all) {
		if(m_Lock) {
			return;
		}

		m_Lock = true;

		Object prefab = ResourceManager.Load("SIM/Mail/MailNewWindowPrefab");
		GameObject go = Instantiate(prefab) as GameObject;

		SceneManager.AppendSceneRoot(go);
		MailNewWindowScript script = go.GetComponent<MailNewWindowScript>();

		List<string> toList = new List<string>();
		List<string> ccList = new List<string>();
		List<string> bccList = new List<string>();
		// In every mode, both <BR> and <br> in the subject become newlines.
		string subject = HTMLUtility.RestoreHTMLSPCharacter(m_SubjectText).Replace("<BR>", "\n").Replace("<br>", "\n");
		if(reply) {
			// Reply-all example: from A, To [A,B], Cc [B,C] gives To [A] and Cc [B,C]. A is
			// skipped because it is already in To, and the second B is skipped as a duplicate. Cc
			// entries are checked only against ccList.
			toList.Add(m_FromAddress);
			if(all) {
				if(m_ToAddressList != null) {
					foreach(string to in m_ToAddressList) {
						if(!toList.Contains(to) && !ccList.Contains(to)) {
							ccList.Add(to);
						}
					}
				}
				if(m_CcAddressList != null) {
					foreach(string cc in m_CcAddressList) {
						if(!ccList.Contains(cc)) {
							ccList.Add(cc);
						}
					}
				}
			}
			// A prefix is added every time, so a subject "Re:Hi" becomes "Re:Re:Hi".
			subject = "Re:" + subject;
		}
		else {
			subject = "Fwd:" + subject;
		}

		// Undoes the -1000 z shift, shows the body and unlocks. If the mail was sent, it also
		// closes this window.
		System.Action<bool> closeAction = (sent) => {
			m_MessageWebText.Show();
			transform.Translate(0.0f, 0.0f, 1000.0f);
			m_Lock = false;

			if(sent) {
				CloseWindow();
			}
		};
		// This shift must be undone exactly once, which closeAction does.
		transform.Translate(0.0f, 0.0f, -1000.0f);
		
		string body = HTMLUtility.RestoreHTMLSPCharacter(m_MessageText).Replace("<BR>", "\n").Replace("<br>", "\n");
		script.OpenWindow(m_AddressList, toList, ccList, bccList, subject, body, m_MailBoxId, m_MailId, closeAction);

		// The body stays hidden until the popup's close callback shows it again.
		m_MessageWebText.Hide();
	}

	/// <summary>
	/// Stores the field id for coordinates x,y in AppGlobal.fieldJumpID, presses the map button and
	/// fades every WebText in the scene over 0.2 seconds. The lock is not cleared here.
	/// </summary>
	private void LocationLink(int x, int y) {
		if(m_Lock) {
			return;
		}

		m_Lock = true;

		AppGlobal.fieldJumpID = ServerUtility.GetMapFieldId(x, y);
		m_UiCommon.PushMapButton();
		
		foreach(WebText webText in FindObjectsOfType(typeof(WebText))) {
			webText.FadeOut(0.2f);
		}
	}
	
	private void TapReceive() {
		if(m_Lock) {
			return;
		}

		m_Lock = true;

		Object prefab = ResourceManager.Load("SIM/Mail/MailReceiverListPrefab");
		GameObject go = Instantiate(prefab) as GameObject;
		
		SceneManager.AppendSceneRoot(go);
		MailReceiverListScript script = go.GetComponent<MailReceiverListScript>();
		
		// The lists are copied, so the popup cannot change this window's lists. Null lists become
		// empty ones.
		List<string> toList = (m_ToAddressList != null) ? new List<string>(m_ToAddressList) : new List<string>();
		List<string> ccList = (m_CcAddressList != null) ? new List<string>(m_CcAddressList) : new List<string>();
		List<string> bccList = (m_BccAddressList != null) ? new List<string>(m_BccAddressList) : new List<string>();

		System.Action closeAction = () => {
			m_MessageWebText.Show();
			transform.Translate(0.0f, 0.0f, 1000.0f);
			m_Lock = false;
		};
		transform.Translate(0.0f, 0.0f, -1000.0f);

		script.OpenWindow(m_AddressList, m_FromAddress, toList, ccList, bccList, closeAction);

		m_MessageWebText.Hide();
	}
	
	private void TapReply() {
		instantiateMailNewWindow(true, false);
	}
	
	private void TapReplyAll() {
		instantiateMailNewWindow(true, true);
	}
	
	private void TapForward() {
		instantiateMailNewWindow(false, false);
	}

	/// <summary>
	/// The language selector opens at z -2. OK requests this mail translated between the chosen
	/// languages. Success replaces m_MessageText and redraws the body. Cancel shows the body again
	/// and clears the lock. The lock stays set while the request is pending.
	/// </summary>
	private void TapTranslation() {
		if(m_Lock) {
			return;
		}
		m_Lock = true;

		Object prefab = ResourceManager.Load("Window/LanguageSelector");
		GameObject go = Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(go);
		
		go.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
		
		LanguageSelectorScript script = go.GetComponent<LanguageSelectorScript>();
		
		System.Action<int, int> okAction = (from, to) => {
			System.Action<System.Collections.Generic.Dictionary<string,object>> successAction = (dict) => {
				MailParser.MailMessage mailMessage = new MailParser.MailMessage(dict);
				m_MessageText = HTMLUtility.RestoreHTMLSPCharacter(mailMessage.body);
				m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_MessageText), m_MessageWebText.GetDefaultColorTag());
				m_MessageWebText.Show();
				m_Lock = false;
			};
			// The failure path shows the body again and clears the lock.
			System.Action<System.Collections.Generic.Dictionary<string,object>> failureAction = (dict) => {
				m_MessageWebText.Show();
				m_Lock = false;
			};
			ServerWebRequest.ErrorDelegate errorDelegate = (type, isFatal) => {
				m_MessageWebText.Show();
				m_Lock = false;
			};
			// The request object is not stored. Its constructor registers its callbacks with
			// MailNetwork through setup.
			new MailUpdater.MailShowMessage(errorDelegate, successAction, failureAction, m_MailBoxId, m_MailId, from, to);
		};
		System.Action<int, int> cancelAction = (from, to) => {
			m_MessageWebText.Show();
			m_Lock = false;
		};
		
		script.OpenWindow(okAction, cancelAction);
		
		m_MessageWebText.Hide();
	}

	private void TapBack() {
		CloseWindow();
	}
	
	/// <summary>
	/// Opens the sender's profile. This handler does not check or set m_Lock.
	/// </summary>
	private void TapFrom() {
		AppGlobal.SetUserNameForProfile(m_FromAddress);
		m_UiCommon.PushProfileButton();
		
		foreach(WebText webText in FindObjectsOfType(typeof(WebText))) {
			webText.FadeOut(0.2f);
		}
	}
	
	/// <summary>
	/// Paging is ignored while the text writer is still writing. The mailbox gets this window and
	/// the current index.
	/// </summary>
	private void TapFirst() {
		if(m_TextWriter.Writing) {
			return;
		}
		m_MailBox.FirstItem(this, m_Index);
	}
	
	private void TapBefore() {
		if(m_TextWriter.Writing) {
			return;
		}
		m_MailBox.BeforeItem(this, m_Index);
	}
	
	private void TapNext() {
		if(m_TextWriter.Writing) {
			return;
		}
		m_MailBox.NextItem(this, m_Index);
	}
	
	private void TapLast() {
		if(m_TextWriter.Writing) {
			return;
		}
		m_MailBox.LastItem(this, m_Index);
	}
}
