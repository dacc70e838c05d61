/*
 * Drives a paged mail box with three folders. Each folder's mail list arrives as a dictionary in a
 * MailUpdater success callback and is parsed into MailParser.MailInBox. It is then cut into pages
 * of LISTITEM_NUM_IN_PAGE items, and one page at a time is rebuilt as list items in that folder's
 * UIScrollList. Actions on checked items send their ids or addresses with the box id and auction
 * flag from r_MailBoxInfo, and a success reloads the folder from the response. One m_Lock flag
 * keeps these actions and the pop-up windows from overlapping. Addresses found in mail but missing
 * from the address book collect in m_PickupAddressList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailBoxScript : MonoBehaviour
{
	/// <summary>
	/// Items per page; with 45 mails, addPageListDictionary makes pages covering indexes 0–20,
	/// 20–40 and 40–45.
	/// </summary>
	private const int LISTITEM_NUM_IN_PAGE = 20;
	
	public GameObject m_ArrowSliderPrefab = null;
	public Transform m_TitleTransform = null;
	public UIScrollList m_ScrollListMail = null;
	public UIScrollList m_ScrollListAuction = null;
	public UIScrollList m_ScrollListSent = null;
	public SpriteText m_PageNumText = null;
	public SpriteText m_TitleText = null;
	public UIButton m_AddAddressButton = null;
	public GameObject m_SharedSystemFont3Prefab = null;

	public TextWriterScript m_TextWriter = null;
	
	/// <summary>
	/// Folder whose pages are shown; it stays None until a Set* call, and r_MailBoxInfo has no
	/// entry for None, so the box id lookups need a folder to be set first.
	/// </summary>
	private MailFolder m_CurrentMailFolder = MailFolder.None;	
	private UIScrollList m_CurrentScrollList = null;
	/// <summary>
	/// Page count of the current folder, set by addPageListDictionary; TapLast and TapNext clamp to
	/// it.
	/// </summary>
	private int m_CurrentPageMax = 0;
	/// <summary>
	/// Zero-based index into the current folder's page list; the page text shown is one-based.
	/// </summary>
	private int m_CurrentPageNum = 0;
	
	private SharedSystemFont3Script m_SharedSystemFont = null;
	
	private UnityEngine.Object m_ListItemResource = null;
	private GameObject m_ArrowSlider = null;
	
	/// <summary>
	/// Set while a confirmation, compose or address book window, or a server request started here,
	/// is pending; the guarded methods return early while it is set, and setupScrollList clears it.
	/// </summary>
	private bool m_Lock = false;
	/// <summary>
	/// Last parsed box of the current folder; SetItem and the item navigation methods index its
	/// mail_list by global index.
	/// </summary>
	private MailParser.MailInBox m_MailInBox = null;
	
	public bool IsLock()
	{
		return m_Lock;
	}
	
	public void Lock()
	{
		m_Lock = true;
	}
	
	public void Unlock()
	{
		m_Lock = false;
	}
	
	private void Awake()
	{
		// Loaded once and instantiated for each row by instantiateListItem.
		m_ListItemResource = ResourceManager.Load("SIM/Mail/MailBoxListItemPrefab");
		
		// Orthographic size is half the view height, so the title's y is set to it while its x and
		// z are kept.
		float size = AppGlobal.GetStandardOrthographicSize();
		m_TitleTransform.position = new Vector3(m_TitleTransform.position.x, size, m_TitleTransform.position.z);
	}
	
	private void Start()
	{
		// One shared text area of 1024 by 1024 for all rows; setupScrollList clears its rects
		// before each page rebuild.
		m_SharedSystemFont = createSharedSystemFont(1024, 1024);
				
		instantiateWindow();
		
		// The address book, which the compose window offers and the pickup list is checked against.
		new MailUpdater.MailAddressBook(null, (Dictionary<string, object> dict) => { SetAddressBook(new MailParser.AddressBook(dict)); }, null);
		
		// A non-empty mail target opens the compose window at start with it as the only To
		// address.
		string mailTarget = string.Empty;
		AppGlobal.GetMailTarget(ref mailTarget);
		if(mailTarget != string.Empty)
		{
			instantiateMailNewWindow(mailTarget);
		}
	}
	
	private SharedSystemFont3Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY)
	{
		// The font object is parented to the mail box at the same position, so it moves with this
		// object, including the z shift in instantiateMailNewWindow.
		GameObject obj = Instantiate(m_SharedSystemFont3Prefab) as GameObject;
		SharedSystemFont3Script ret = obj.GetComponent<SharedSystemFont3Script>();
		ret.Create(textAreaSizeX, textAreaSizeY);
		
		// レイヤー設定
		obj.transform.parent = transform;
		obj.transform.position = transform.position;
		
		return ret;
	}
	
	private void instantiateWindow()
	{
		// Background frame of 720 by 496, offset from this object's position by (-54, 19, 0.5).
		UnityEngine.Object obj = ResourceManager.Load("Window/Window05");
		GameObject windowObj = Instantiate(obj) as GameObject;
		
		// レイヤー設定
		windowObj.transform.parent = transform;
		windowObj.transform.position = transform.position;
		windowObj.transform.Translate(-54f, 19f, 0.5f);
		
		NinePartsWindow window = windowObj.GetComponent<NinePartsWindow>();
		window.m_WindowSize = new Vector2(720, 496);
	}
	
	private enum MailFolder
	{
		None,
		Mail,
		Send,
		Auction,
	}
	
	/// <summary>
	/// Pairs a folder with the box id and auction value passed to MailUpdater requests.
	/// </summary>
	private class MailBoxInfo
	{
		public MailBoxInfo(MailFolder mailFolder, int mailBoxId, int auction)
		{
			MailFolder = mailFolder;
			MailBoxId = mailBoxId;
			Auction = auction;
		}

		public MailFolder MailFolder
		{
			get; private set;
		}
		
		public int MailBoxId
		{
			get; private set;
		}
		
		public int Auction
		{
			get; private set;
		}
	}

	/// <summary>
	/// Searched by m_CurrentMailFolder with Array.Find; received and auction mail share box id 1
	/// and differ only in the auction value 0 or 1, while sent mail uses box id 2.
	/// </summary>
	private static readonly MailBoxInfo[] r_MailBoxInfo = new MailBoxInfo[] {
		new MailBoxInfo(MailFolder.Mail, 1, 0),
		new MailBoxInfo(MailFolder.Send, 2, 0),
		new MailBoxInfo(MailFolder.Auction, 1, 1),
	};
	
	/// <summary>
	/// One page of a folder: a reference to the folder's full mail list plus the half-open range
	/// [ItemFrom, ItemTo) shown on it, so indexes stay global across pages.
	/// </summary>
	private class Page
	{
		public Page(List<MailParser.Mail> mailList, int pageNum, int pageMax, int itemFrom, int itemTo)
		{
			MailList = mailList;
			// One-based page number over page count, for example "2/3", shown in m_PageNumText.
			PageText = pageNum + "/" + pageMax;
			ItemFrom = itemFrom;
			ItemTo = itemTo;
		}

		public List<MailParser.Mail> MailList { get; private set; }
		public string PageText { get; private set; }
		public int ItemFrom { get; private set; }
		public int ItemTo { get; private set; }
	}
	
	/// <summary>
	/// Appends the entries to m_AddressList without clearing it or checking for duplicates.
	/// </summary>
	public void SetAddressBook(MailParser.AddressBook addressBook)
	{
		foreach(string item in addressBook.address_list)
		{
			m_AddressList.Add(item);
		}
	}
	
	/// <summary>
	/// Resets to the first page, shows the received folder, and records sender addresses missing
	/// from the address book in the pickup list.
	/// </summary>
	public void SetMail(MailParser.MailInBox mailInBox)
	{
		m_CurrentPageNum = 0;
		m_MailInBox = mailInBox;
		
		m_TitleText.Text = MLTable.GetString(1814);
		setupScrollList(MailFolder.Mail, mailInBox, m_ScrollListMail);
		updatePickupAddressList(mailInBox, (MailParser.Mail mail) => { return mail.from; });
	}
	
	/// <summary>
	/// Same as SetMail for the auction folder, but the pickup list is left unchanged.
	/// </summary>
	public void SetAuction(MailParser.MailInBox mailInBox)
	{
		m_CurrentPageNum = 0;
		m_MailInBox = mailInBox;
		
		m_TitleText.Text = MLTable.GetString(1862);
		setupScrollList(MailFolder.Auction, mailInBox, m_ScrollListAuction);
	}
	
	/// <summary>
	/// Same as SetMail for the sent folder, checking each mail's to field for the pickup list.
	/// </summary>
	public void SetSent(MailParser.MailInBox mailInBox)
	{
		m_CurrentPageNum = 0;
		m_MailInBox = mailInBox;
		
		m_TitleText.Text = MLTable.GetString(1861);
		setupScrollList(MailFolder.Send, mailInBox, m_ScrollListSent);
		updatePickupAddressList(mailInBox, (MailParser.Mail mail) => { return mail.to; });
	}
	
	/// <summary>
	/// func picks the address to check from each mail. Example: with book {a} and mails from a, b
	/// and b, the unknown list is [b, b]. addPickupAddressList adds b once, and
	/// removePickupAddressList then drops any pickup entry that has since entered the book.
	/// </summary>
	private void updatePickupAddressList(MailParser.MailInBox mailInBox, Func<MailParser.Mail, string> func)
	{
		List<string> unknownAddressList = new List<string>();
		
		foreach(MailParser.Mail mail in mailInBox.mail_list)
		{
			string target = func(mail);
			if(!m_AddressList.Contains(target))
			{
				unknownAddressList.Add(target);
			}
		}
				
		addPickupAddressList(unknownAddressList);
		removePickupAddressList(m_AddressList);
	}
	
	/// <summary>
	/// Adds only addresses not already present, so the pickup list holds no duplicates.
	/// </summary>
	private void addPickupAddressList(List<string> addressList)
	{
		foreach(string item in addressList)
		{
			if(!m_PickupAddressList.Contains(item))
			{
				m_PickupAddressList.Add(item);
			}
		}
	}
	
	/// <summary>
	/// List.Remove drops the first match, which is the only one given the no-duplicate rule of
	/// addPickupAddressList.
	/// </summary>
	private void removePickupAddressList(List<string> addressList)
	{
		foreach(string item in addressList)
		{
			if(m_PickupAddressList.Contains(item))
			{
				m_PickupAddressList.Remove(item);
			}
		}
	}
	
	/// <summary>
	/// Records the folder and its scroll list, rebuilds the page list from mailInBox and shows page
	/// 0; m_CurrentMailFolder must be set before the lookup because the lambda reads it.
	/// </summary>
	private void setupScrollList(MailFolder mailFolder, MailParser.MailInBox mailInBox, UIScrollList scrollList)
	{
		m_CurrentMailFolder = mailFolder;
		m_CurrentScrollList = scrollList;
		
		MailBoxInfo mailBoxInfo = Array.Find(r_MailBoxInfo, (MailBoxInfo m) => { return m.MailFolder == m_CurrentMailFolder; });
		
		addPageListDictionary(mailFolder, mailInBox);
		List<Page> pageList = getPageListDictionary(mailFolder);
		Page page = pageList[0];
		setupScrollList(mailBoxInfo.MailBoxId, page, mailInBox.mail_list.Count);
	}
	
	/// <summary>
	/// mailInBox here is the box id. Rebuilds the rows for page.ItemFrom up to ItemTo - 1 from
	/// scratch, and each row gets its global index and the total count. It clears the lock, so a
	/// reload after a server action releases it here as well as in the callback.
	/// </summary>
	private void setupScrollList(int mailInBox, Page page, int total)
	{
		Unlock();
		
		// 以前のメールオブジェクトを破棄
		m_TextWriter.Remove();
		m_SharedSystemFont.DestroyRect();
		
		// MailボックスからＵＩ
		m_CurrentScrollList.ClearList(true);
		// Must mirror the rows on screen, since the checked-item actions iterate it.
		m_CurrentListItemList.Clear();
		for(int i=page.ItemFrom; i<page.ItemTo; i++)
		{
			MailParser.Mail mail = page.MailList[i];			
			MailListItemScript listItem = instantiateListItem();
			listItem.Initialize(this, i, total, m_AddressList, mailInBox, mail, m_SharedSystemFont, m_TextWriter);
			
			m_CurrentScrollList.AddItem(listItem.gameObject);
			m_CurrentListItemList.Add(listItem);
		}
		
		// 表示
		m_TextWriter.WriteText(true);
		
		m_PageNumText.Text = page.PageText;
		
		// A slider is built only when the rows are taller than the visible area; an existing one
		// is destroyed first so only one is attached.
		if(m_CurrentScrollList.ContentExtents > m_CurrentScrollList.viewableArea.y)
		{
			if(m_ArrowSlider != null)
			{
				Destroy(m_ArrowSlider);
			}
			m_ArrowSlider = instantiateArrowSlider(m_CurrentScrollList.transform);
		}
	}
	
	/// <summary>
	/// Per-folder page lists, rebuilt on each folder load and read by the page and item navigation
	/// methods.
	/// </summary>
	private Dictionary<MailFolder, List<Page>> m_PageListDictionary = new Dictionary<MailFolder, List<Page>>();
	/// <summary>
	/// Address book entries; the same list object is handed to rows and windows, so it is only
	/// changed in place.
	/// </summary>
	private List<string> m_AddressList = new List<string>();
	/// <summary>
	/// Addresses seen in mail but not in the address book, kept free of duplicates and of entries
	/// in m_AddressList.
	/// </summary>
	private List<string> m_PickupAddressList = new List<string>();
	/// <summary>
	/// Rows of the shown page, read by the checked-item actions.
	/// </summary>
	private List<MailListItemScript> m_CurrentListItemList = new List<MailListItemScript>();
		
	/// <summary>
	/// Returns the stored list for the folder, creating and storing an empty one on first use, so
	/// callers always get a list object.
	/// </summary>
	private List<Page> getPageListDictionary(MailFolder mailFolder)
	{
		List<Page> pageList = null;
		if(m_PageListDictionary.ContainsKey(mailFolder))
		{
			pageList = m_PageListDictionary[mailFolder];
		}
		else
		{
			pageList = new List<Page>();
			m_PageListDictionary.Add(mailFolder, pageList);
		}
		
		return pageList;
	}
	
	/// <summary>
	/// Rebuilds the folder's pages in place. Example: 45 mails give 45 / 20 + 1 = 3 pages, [0,20),
	/// [20,40) and [40,45); 0 mails give one empty page [0,0), so pageList[0] in setupScrollList
	/// exists.
	/// </summary>
	private void addPageListDictionary(MailFolder mailFolder, MailParser.MailInBox mailInBox)
	{
		List<Page> pageList = getPageListDictionary(mailFolder);
		
		int total = mailInBox.mail_list.Count;
		m_CurrentPageMax = total / LISTITEM_NUM_IN_PAGE + 1;
		
		pageList.Clear();
		int itemFrom = 0;
		for(int pageIndex=0; pageIndex<m_CurrentPageMax; pageIndex++)
		{
			int itemTo = itemFrom + LISTITEM_NUM_IN_PAGE;
			// Clamps the last page to the mail count.
			if(itemTo > total)
			{
				itemTo = total;
			}
			
			pageList.Add(new Page(mailInBox.mail_list, pageIndex+1, m_CurrentPageMax, itemFrom, itemTo));
			itemFrom = itemTo;
		}
	}
	
	/// <summary>
	/// Parses a server response and reloads the given folder through its Set* method, which also
	/// resets to page 1; None matches no case and does nothing.
	/// </summary>
	private void setMailFolder(MailFolder mailFolder, Dictionary<string, object> dict)
	{
		MailParser.MailInBox mailInBox = new MailParser.MailInBox(dict);
		
		switch(mailFolder)
		{
		case MailFolder.Mail:
			SetMail(mailInBox);
			break;
		case MailFolder.Send:
			SetSent(mailInBox);
			break;
		case MailFolder.Auction:
			SetAuction(mailInBox);
			break;
		}
	}
	
	/// <summary>
	/// Instantiates the row prefab loaded in Awake and returns its MailListItemScript.
	/// </summary>
	private MailListItemScript instantiateListItem()
	{
       	GameObject obj = Instantiate(m_ListItemResource) as GameObject;
		MailListItemScript mailListItem = obj.GetComponent<MailListItemScript>();
		
		return mailListItem;
	}
	
	/// <summary>
	/// Snapping slider whose length equals the scroll list's visible height; the parent's layer is
	/// applied to all its children.
	/// </summary>
	private GameObject instantiateArrowSlider(Transform parentTransform)
	{
		GameObject arrowSliderObj = Instantiate(m_ArrowSliderPrefab) as GameObject;
		
		// レイヤー設定
		arrowSliderObj.transform.parent = parentTransform;
		arrowSliderObj.transform.position = parentTransform.position;
		
		ArrowSliderScript arrowSlider = arrowSliderObj.GetComponent<ArrowSliderScript>();
		arrowSlider.m_SnapScrollList = true;
		arrowSlider.m_AutoLength = m_CurrentScrollList.viewableArea.y;
		arrowSlider.ScrollList = m_CurrentScrollList;
		
		GameObjectUtility.SetLayerRecursively(arrowSliderObj.transform, parentTransform.gameObject.layer);
		
		return arrowSliderObj;
	}
	
	/// <summary>
	/// Opens the compose window with empty cc and bcc lists and the given To address if it is
	/// non-empty; returns at once while locked.
	/// </summary>
	private void instantiateMailNewWindow(string toAddress)
	{
		if(m_Lock)
		{
			return;
		}
		
		m_Lock = true;
		
		UnityEngine.Object obj = ResourceManager.Load("SIM/Mail/MailNewWindowPrefab");
		GameObject mailNewWindowObj = Instantiate(obj) as GameObject;
		
		// レイヤー設定
		SceneManager.AppendSceneRoot(mailNewWindowObj);
		
		MailNewWindowScript mailNewWindow = mailNewWindowObj.GetComponent<MailNewWindowScript>();
		
		// Runs when the compose window calls back; undoes the z shift below and clears the lock,
		// whether or not the mail was sent.
		System.Action<bool> sentBackCallback = (bool sent) => {
			// この位置がベター
			transform.Translate(0f, 0f, 1000f);
			m_Lock = false;
		};
		
		// Moves the mail box 1000 units along negative z while compose is open; sentBackCallback
		// moves it back by the same amount, so the two must stay paired.
		transform.Translate(0f, 0f, -1000f);
		
		List<string> tempCcAddressList = new List<string>();
		List<string> tempBccAddressList = new List<string>();
		List<string> tempToAddressList = new List<string>();
		if(toAddress != string.Empty)
		{
			tempToAddressList.Add(toAddress);
		}
		
		mailNewWindow.OpenWindow(m_AddressList, tempToAddressList, tempCcAddressList, tempBccAddressList, string.Empty, string.Empty, -1, -1, sentBackCallback);
	}
	
	/// <summary>
	/// Loads a confirmation window and adds it to the scene root; callers open it with a message
	/// type and callbacks.
	/// </summary>
	private MailMessageWindowScript instantiateMessageWindow()
	{
		UnityEngine.Object obj = ResourceManager.Load("SIM/Mail/MailMessageWindowPrefab");
		GameObject messageWindowObj = Instantiate(obj) as GameObject;
		
		// レイヤー設定
		SceneManager.AppendSceneRoot(messageWindowObj);
		
		MailMessageWindowScript messageWindow = messageWindowObj.GetComponent<MailMessageWindowScript>();
		
		return messageWindow;
	}
	
	/// <summary>
	/// Enables the add address button and requests the received folder; the success callback parses
	/// the result and shows it through SetMail.
	/// </summary>
	private void TapMail()
	{
		m_AddAddressButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {
			MailParser.MailInBox mailInBox = new MailParser.MailInBox(dict);
			SetMail(mailInBox);
		};
		MailUpdater.MailInBox web = new MailUpdater.MailInBox(null, successCallback, null);
	}
	
	/// <summary>
	/// Disables the add address button for auction mail and requests that folder.
	/// </summary>
	private void TapAuction()
	{
		m_AddAddressButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {
			MailParser.MailInBox mailInBox = new MailParser.MailInBox(dict);
			SetAuction(mailInBox);
		};
		MailUpdater.MailAuctionBox web = new MailUpdater.MailAuctionBox(null, successCallback, null);
	}
	
	/// <summary>
	/// Enables the add address button and requests the sent folder.
	/// </summary>
	private void TapSent()
	{
		m_AddAddressButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {
			MailParser.MailInBox mailInBox = new MailParser.MailInBox(dict);
			SetSent(mailInBox);
		};
		MailUpdater.MailSentBox web = new MailUpdater.MailSentBox(null, successCallback, null);
	}
	
	/// <summary>
	/// Box id of the current folder; needs a folder other than None.
	/// </summary>
	private int GetMailBoxId()
	{
		MailBoxInfo mailBoxInfo = Array.Find(r_MailBoxInfo, (MailBoxInfo m) => { return m.MailFolder == m_CurrentMailFolder; });
		return mailBoxInfo.MailBoxId;
	}
	
	/// <summary>
	/// Shows the first page of the current folder from the stored pages, without a server request.
	/// </summary>
	private void TapFirst()
	{
		m_CurrentPageNum = 0;
		
		List<Page> pageList = getPageListDictionary(m_CurrentMailFolder);
		Page page = pageList[m_CurrentPageNum];
		setupScrollList(GetMailBoxId(), page, m_MailInBox.mail_list.Count);
	}
	
	private void TapLast()
	{
		m_CurrentPageNum = m_CurrentPageMax - 1;
		
		List<Page> pageList = getPageListDictionary(m_CurrentMailFolder);
		Page page = pageList[m_CurrentPageNum];
		setupScrollList(GetMailBoxId(), page, m_MailInBox.mail_list.Count);
	}
	
	/// <summary>
	/// Steps back one page, stopping at page 0.
	/// </summary>
	private void TapPrev()
	{
		m_CurrentPageNum--;
		if(m_CurrentPageNum < 0)
		{
			m_CurrentPageNum = 0;
		}
		
		List<Page> pageList = getPageListDictionary(m_CurrentMailFolder);
		Page page = pageList[m_CurrentPageNum];
		setupScrollList(GetMailBoxId(), page, m_MailInBox.mail_list.Count);
	}
	
	/// <summary>
	/// Steps forward one page, stopping at the last one; with 3 pages, index 2 stays 2.
	/// </summary>
	private void TapNext()
	{
		m_CurrentPageNum++;
		if(m_CurrentPageNum >= m_CurrentPageMax)
		{
			m_CurrentPageNum = m_CurrentPageMax - 1;
		}
		
		List<Page> pageList = getPageListDictionary(m_CurrentMailFolder);
		Page page = pageList[m_CurrentPageNum];
		setupScrollList(GetMailBoxId(), page, m_MailInBox.mail_list.Count);
	}
	
	private void TapNew()
	{
		instantiateMailNewWindow(string.Empty);
	}
	
	/// <summary>
	/// Opens the address book window with the live address and pickup lists. Before opening, it
	/// drops pickup entries already in the book and snapshots the book.
	/// </summary>
	private void TapAddressBook()
	{
		if(m_Lock)
		{
			return;
		}
		
		m_Lock = true;
		
		UnityEngine.Object obj = ResourceManager.Load("SIM/Mail/MailAddressBookPrefab");
		GameObject addressBookObj = Instantiate(obj) as GameObject;
		
		// レイヤー設定
		SceneManager.AppendSceneRoot(addressBookObj);
		
		MailAddressBookScript addressBook = addressBookObj.GetComponent<MailAddressBookScript>();
		
		removePickupAddressList(m_AddressList);
		List<string> oldAddressList = new List<string>(m_AddressList);
		
		// On close, any address that was in the snapshot but is no longer in m_AddressList goes to
		// the pickup list, entries still in the book are removed from it, and the lock is cleared.
		System.Action cancelCallback = () => {
			
			List<string> pickupAddressList = new List<string>();
			foreach(string address in oldAddressList)
			{
				if(!m_AddressList.Contains(address))
				{
					pickupAddressList.Add(address);
				}
			}
			
			addPickupAddressList(pickupAddressList);
			removePickupAddressList(m_AddressList);
			
			m_Lock = false;
		};
		
		addressBook.OpenWindow(m_AddressList, m_PickupAddressList, cancelCallback);
	}
	
	/// <summary>
	/// Asks for confirmation, then sends the addresses of the checked rows to be added to the
	/// address book.
	/// </summary>
	private void TapAddAddress()
	{
		if(m_Lock)
		{
			return;
		}
		
		m_Lock = true;
		
		MailMessageWindowScript messageWindow = instantiateMessageWindow();
		
		System.Action yesCallback = () => {
			
			List<string> tempAddressList = new List<string>();
			foreach(MailListItemScript listItem in m_CurrentListItemList)
			{
				if(listItem.IsCheckBoxOn())
				{
					tempAddressList.Add(listItem.GetAddress());
				}
			}
			
			// Brings m_AddressList in line with the returned book by adding the first Listup
			// result and removing the second, changing the list in place.
			System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {		
				
				MailParser.AddressBook addressBook = new MailParser.AddressBook(dict);
				List<string> addAddressList = MailUtility.Listup(addressBook.address_list, m_AddressList);
				List<string> removeAddressList = MailUtility.Listup(m_AddressList, addressBook.address_list);
				
				foreach(string address in addAddressList)
				{
					m_AddressList.Add(address);
				}
				
				foreach(string address in removeAddressList)
				{
					m_AddressList.Remove(address);
				}
				
				m_Lock = false;
			};
			
			// The error and failure paths only release the lock and leave the address list as it
			// was.
			System.Action<Dictionary<string, object>> errorCallback = (Dictionary<string, object> dict) => {		
				m_Lock = false;
			};
			
			ServerWebRequest.ErrorDelegate failureCallback = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {		
				m_Lock = false;
			};

			MailUpdater.MailAddAddressBook web = new MailUpdater.MailAddAddressBook(failureCallback, successCallback, errorCallback, tempAddressList, 1);
		};
		
		System.Action noCallback = () => {
			m_Lock = false;
		};
		
		messageWindow.OpenWindow(MailMessageWindowScript.MessageType.AddressAdd, yesCallback, noCallback);
	}
	
	/// <summary>
	/// Has no confirmation step: each checked row is toggled, with protected ones going to the
	/// unprotect list and the rest to the protect list, all sent in one request.
	/// </summary>
	private void TapProtection()
	{
		if(m_Lock)
		{
			return;
		}
		
		m_Lock = true;
		
		List<int> protectTargetMail = new List<int>();
		List<int> unprotectTargetMail = new List<int>();
		
		foreach(MailListItemScript listItem in m_CurrentListItemList)
		{
			if(listItem.IsCheckBoxOn())
			{
				if(listItem.IsProtect())
				{
					unprotectTargetMail.Add(listItem.GetMailId());
				}
				else
				{
					protectTargetMail.Add(listItem.GetMailId());
				}
			}
		}
		
		// Looked up before the request, so the success callback reloads the folder that was
		// current when the request was sent.
		MailBoxInfo mailBoxInfo = Array.Find(r_MailBoxInfo, (MailBoxInfo m) => { return m.MailFolder == m_CurrentMailFolder; });
		
		System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {			
			setMailFolder(mailBoxInfo.MailFolder, dict);
						
			m_Lock = false;
		};
		
		System.Action<Dictionary<string, object>> errorCallback = (Dictionary<string, object> dict) => {			
			m_Lock = false;
		};
		
		ServerWebRequest.ErrorDelegate failureCallback = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {			
			m_Lock = false;
		};

		MailUpdater.MailProtect web = new MailUpdater.MailProtect(failureCallback, successCallback, errorCallback, mailBoxInfo.MailBoxId, protectTargetMail, unprotectTargetMail, mailBoxInfo.Auction);
	}
	
	/// <summary>
	/// After confirmation, sends the ids of the checked rows to be marked read and reloads the
	/// folder from the response.
	/// </summary>
	private void TapRead()
	{
		if(m_Lock)
		{
			return;
		}
		
		m_Lock = true;
		
		MailMessageWindowScript messageWindow = instantiateMessageWindow();
		
		System.Action yesCallback = () => {
			
			List<int> readTargetMail = new List<int>();
			foreach(MailListItemScript listItem in m_CurrentListItemList)
			{
				if(listItem.IsCheckBoxOn())
				{
					readTargetMail.Add(listItem.GetMailId());
				}
			}
			
			MailBoxInfo mailBoxInfo = Array.Find(r_MailBoxInfo, (MailBoxInfo m) => { return m.MailFolder == m_CurrentMailFolder; });
			
			System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {			
				setMailFolder(mailBoxInfo.MailFolder, dict);
				
				m_Lock = false;
			};
			
			System.Action<Dictionary<string, object>> errorCallback = (Dictionary<string, object> dict) => {			
				m_Lock = false;
			};
			
			ServerWebRequest.ErrorDelegate failureCallback = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {			
				m_Lock = false;
			};

			MailUpdater.MailOpen web = new MailUpdater.MailOpen(failureCallback, successCallback, errorCallback, mailBoxInfo.MailBoxId, readTargetMail, mailBoxInfo.Auction);
		};
		
		System.Action noCallback = () => {
			m_Lock = false;
		};
		
		messageWindow.OpenWindow(MailMessageWindowScript.MessageType.Read, yesCallback, noCallback);
	}
	
	/// <summary>
	/// After confirmation, sends the ids of the checked rows for deletion and reloads the folder
	/// from the response.
	/// </summary>
	private void TapDelete()
	{
		if(m_Lock)
		{
			return;
		}
		
		m_Lock = true;
		
		MailMessageWindowScript messageWindow = instantiateMessageWindow();
		
		System.Action yesCallback = () => {
			
			// Set if any checked row is protected; after a successful reload, a Protect message
			// window is shown.
			bool protect = false;
			
			List<int> deleteTargetMail = new List<int>();
			foreach(MailListItemScript listItem in m_CurrentListItemList)
			{
				if(listItem.IsCheckBoxOn())
				{
					deleteTargetMail.Add(listItem.GetMailId());
					if(listItem.IsProtect())
					{
						protect = true;
					}
				}
			}
			
			MailBoxInfo mailBoxInfo = Array.Find(r_MailBoxInfo, (MailBoxInfo m) => { return m.MailFolder == m_CurrentMailFolder; });
			
			System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {			
				setMailFolder(mailBoxInfo.MailFolder, dict);
				
				// プロテクト付きメールが削除されている場合
				if(protect)
				{
					MailMessageWindowScript msgWindow = instantiateMessageWindow();
					msgWindow.OpenWindow(MailMessageWindowScript.MessageType.Protect, null, null);
				}
				
				m_Lock = false;
			};
			
			System.Action<Dictionary<string, object>> errorCallback = (Dictionary<string, object> dict) => {			
				m_Lock = false;
			};
			
			ServerWebRequest.ErrorDelegate failureCallback = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {			
				m_Lock = false;
			};

			MailUpdater.MailDelete web = new MailUpdater.MailDelete(failureCallback, successCallback, errorCallback, mailBoxInfo.MailBoxId, deleteTargetMail, mailBoxInfo.Auction);
		};
		
		System.Action noCallback = () => {
			m_Lock = false;
		};
		
		messageWindow.OpenWindow(MailMessageWindowScript.MessageType.Delete, yesCallback, noCallback);
	}
	
	/// <summary>
	/// Fetches the body of the mail at global index index in m_MailInBox and, on success, shows it
	/// in mailShowWindow; it neither reads nor changes m_Lock.
	/// </summary>
	private void SetItem(MailShowWindowScript mailShowWindow, int index)
	{
		MailParser.Mail mail = m_MailInBox.mail_list[index];
		System.Action<Dictionary<string, object>> successCallback = (Dictionary<string, object> dict) => {	
			
			MailParser.MailMessage message = new MailParser.MailMessage(dict);
			mailShowWindow.UpdateWindow(index, mail.mail_id, message.from, message.to_list, message.cc_list, message.bcc_list, message.subject, message.body);
			
			// ローカルの未読フラグを同期しておく
			mail.open_flg = 1;
		};
		
		System.Action<Dictionary<string, object>> errorCallback = (Dictionary<string, object> dict) => {
			// 本文の取得している間に削除された場合
		};
		
		ServerWebRequest.ErrorDelegate failureCallback = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
			// 本文の取得している間に削除された場合
		};
		
		// Uses the folder that is current when the request is made.
		MailBoxInfo mailBoxInfo = Array.Find(r_MailBoxInfo, (MailBoxInfo m) => { return m.MailFolder == m_CurrentMailFolder; });
		MailUpdater.MailShowMessage web = new MailUpdater.MailShowMessage(failureCallback, successCallback, errorCallback, mailBoxInfo.MailBoxId, mail.mail_id);
	}
	
	/// <summary>
	/// Shows the first mail unless index is already 0.
	/// </summary>
	public void FirstItem(MailShowWindowScript mailShowWindow, int index)
	{
		int newIndex = 0;
		if(newIndex == index)
		{
			return;
		}
		
		SetItem(mailShowWindow, newIndex);
	}
	
	/// <summary>
	/// Shows the previous mail, clamped at 0, so at index 0 nothing is requested.
	/// </summary>
	public void BeforeItem(MailShowWindowScript mailShowWindow, int index)
	{
		int newIndex = index - 1;
		newIndex = Math.Max(newIndex, 0);
		if(newIndex == index)
		{
			return;
		}
		
		SetItem(mailShowWindow, newIndex);
	}
	
	/// <summary>
	/// Shows the next mail, clamped at the last; with 45 mails, index 44 gives min(45, 44) = 44, so
	/// nothing is requested.
	/// </summary>
	public void NextItem(MailShowWindowScript mailShowWindow, int index)
	{
		int newIndex = index + 1;
		newIndex = Math.Min(newIndex, m_MailInBox.mail_list.Count - 1);
		if(newIndex == index)
		{
			return;
		}
		
		SetItem(mailShowWindow, newIndex);
	}
	
	/// <summary>
	/// Shows the last mail unless it is already shown.
	/// </summary>
	public void LastItem(MailShowWindowScript mailShowWindow, int index)
	{
		int newIndex = m_MailInBox.mail_list.Count - 1;
		if(newIndex == index)
		{
			return;
		}
		
		SetItem(mailShowWindow, newIndex);
	}
	
	/// <summary>
	/// Rebuilds the list on the page that holds the global index. Example with pages [0,20),
	/// [20,40) and [40,45): index 42 stops with count 2, so the third page is shown. An index
	/// outside every page changes nothing.
	/// </summary>
	public void CloseShowWindow(int index)
	{
		List<Page> pageList = getPageListDictionary(m_CurrentMailFolder);
		Page targetPage = null;
		int count = -1;
		foreach(Page page in pageList)
		{
			count++;
			if(page.ItemFrom <= index && index < page.ItemTo)
			{
				targetPage = page;
				break;
			}
		}
		if(targetPage != null)
		{
			m_CurrentPageNum = count;
			setupScrollList(GetMailBoxId(), targetPage, m_MailInBox.mail_list.Count);
		}
	}
}
