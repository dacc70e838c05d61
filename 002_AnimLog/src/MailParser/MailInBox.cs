using System.Collections.Generic;

namespace MailParser {
	/// <summary>
	/// The mails of one box (the in-box, auction notices or sent box), newest first as the server
	/// lists them. A reply without mail_list gives an empty list.
	/// </summary>
	public class MailInBox {
		public List<Mail>	mail_list = new List<Mail>();	// メール一覧

		public MailInBox(Dictionary<string, object> dict) {
			object obj;
			if(dict != null && dict.TryGetValue("mail_list", out obj) && obj is List<object>) {
				foreach(object item in (List<object>)obj) {
					Dictionary<string, object> row = item as Dictionary<string, object>;
					if(row != null) {
						mail_list.Add(new Mail(row));
					}
				}
			}
		}
	}
}
