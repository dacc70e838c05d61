using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The address book window ("SIM/Mail/MailAddressBookPrefab"): the book's addresses, and the
/// pickup addresses (senders and recipients of listed mails not in the book), one check-box row
/// each. Checked book rows can be removed from the book and checked pickup rows added to it. The
/// book list handed in is changed in place to follow the server's book.
/// </summary>
public class MailAddressBookScript : MonoBehaviour {
	public UIScrollList	m_BookScrollList;
	public UIScrollList	m_PickupScrollList;
	// A row: a toggle button whose text is the address ("OFF" / "ON").
	public GameObject	m_ListItemPrefab;

	private List<string>	m_AddressList;
	private List<string>	m_PickupAddressList;
	private System.Action	m_CancelAction;
	private List<UIStateToggleBtn>	m_BookItemList = new List<UIStateToggleBtn>();
	private List<UIStateToggleBtn>	m_PickupItemList = new List<UIStateToggleBtn>();
	// Set while a request is out; the add, remove and close taps wait for it.
	private bool			m_Lock = false;

	public void OpenWindow(List<string> addressList, List<string> pickupAddressList, System.Action cancelAction) {
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);

		m_AddressList = addressList;
		m_PickupAddressList = pickupAddressList;
		m_CancelAction = cancelAction;

		setupList();
	}

	private void setupList() {
		setupList(m_BookScrollList, m_BookItemList, m_AddressList);
		// Pickup addresses already in the book are not offered again.
		setupList(m_PickupScrollList, m_PickupItemList, MailUtility.Listup(m_PickupAddressList, m_AddressList));
	}

	private void setupList(UIScrollList scrollList, List<UIStateToggleBtn> itemList, List<string> addressList) {
		scrollList.ClearList(true);
		itemList.Clear();
		foreach(string address in addressList) {
			GameObject obj = Instantiate(m_ListItemPrefab) as GameObject;
			UIStateToggleBtn item = obj.GetComponent<UIStateToggleBtn>();
			item.SetToggleState("OFF");
			item.Text = address;
			scrollList.AddItem(obj);
			itemList.Add(item);
		}
	}

	private static List<string> checkedAddress(List<UIStateToggleBtn> itemList) {
		List<string> list = new List<string>();
		foreach(UIStateToggleBtn item in itemList) {
			if(item.StateNum == item.GetStateIndex("ON")) {
				list.Add(item.Text);
			}
		}
		return list;
	}

	/// <summary>
	/// Makes the book list the server's book, keeping the list instance the mail box holds.
	/// </summary>
	private void updateAddressList(Dictionary<string, object> dict) {
		MailParser.AddressBook addressBook = new MailParser.AddressBook(dict);
		foreach(string address in MailUtility.Listup(addressBook.address_list, m_AddressList)) {
			m_AddressList.Add(address);
		}
		foreach(string address in MailUtility.Listup(m_AddressList, addressBook.address_list)) {
			m_AddressList.Remove(address);
		}
		setupList();
		m_Lock = false;
	}

	private void TapAdd() {
		List<string> targetList = checkedAddress(m_PickupItemList);
		if(m_Lock || targetList.Count == 0) {
			return;
		}
		m_Lock = true;

		System.Action<Dictionary<string, object>> failureAction = (dict) => { m_Lock = false; };
		ServerWebRequest.ErrorDelegate errorDelegate = (type, isFatal) => { m_Lock = false; };
		// 1 as the mail box's add does: addresses picked from mail.
		new MailUpdater.MailAddAddressBook(errorDelegate, updateAddressList, failureAction, targetList, 1);
	}

	private void TapRemove() {
		List<string> targetList = checkedAddress(m_BookItemList);
		if(m_Lock || targetList.Count == 0) {
			return;
		}
		m_Lock = true;

		System.Action<Dictionary<string, object>> failureAction = (dict) => { m_Lock = false; };
		ServerWebRequest.ErrorDelegate errorDelegate = (type, isFatal) => { m_Lock = false; };
		new MailUpdater.MailRemoveAddressBook(errorDelegate, updateAddressList, failureAction, targetList);
	}

	private void TapClose() {
		if(m_Lock) {
			return;
		}
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();

		if(m_CancelAction != null) {
			m_CancelAction();
		}
		Destroy(gameObject);
	}
}
