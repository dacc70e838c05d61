using System.Collections.Generic;

namespace MailParser {
	/// <summary>
	/// One whole mail (MailShowMessage.do): sender, recipient lists, subject and body. A missing
	/// text reads as an empty string and a missing list as an empty one.
	/// </summary>
	public class MailMessage {
		public string		from = string.Empty;			// 差出人
		public List<string>	to_list = new List<string>();	// 宛先
		public List<string>	cc_list = new List<string>();	// CC
		public List<string>	bcc_list = new List<string>();	// BCC
		public string		subject = string.Empty;			// 件名
		public string		body = string.Empty;			// 本文

		public MailMessage(Dictionary<string, object> dict) {
			from		= ServerUtility.ToString(dict, "from", string.Empty);
			to_list		= readStringList(dict, "to_list");
			cc_list		= readStringList(dict, "cc_list");
			bcc_list	= readStringList(dict, "bcc_list");
			subject		= ServerUtility.ToString(dict, "subject", string.Empty);
			body		= ServerUtility.ToString(dict, "body", string.Empty);
		}

		private static List<string> readStringList(Dictionary<string, object> dict, string key) {
			List<string> list = new List<string>();
			object obj;
			if(dict != null && dict.TryGetValue(key, out obj) && obj is List<object>) {
				foreach(object item in (List<object>)obj) {
					if(item != null) {
						list.Add(System.Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture));
					}
				}
			}
			return list;
		}
	}
}
