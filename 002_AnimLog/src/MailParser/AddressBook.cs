using System.Collections.Generic;

namespace MailParser {
	/// <summary>
	/// The player's mail address book (MailAddressBook.do and the add / remove replies): the
	/// addresses (player names) in the server's order. A reply without address_list gives an
	/// empty list.
	/// </summary>
	public class AddressBook {
		public List<string>	address_list = new List<string>();	// アドレス一覧

		public AddressBook(Dictionary<string, object> dict) {
			object obj;
			if(dict != null && dict.TryGetValue("address_list", out obj) && obj is List<object>) {
				foreach(object item in (List<object>)obj) {
					if(item != null) {
						address_list.Add(System.Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture));
					}
				}
			}
		}
	}
}
