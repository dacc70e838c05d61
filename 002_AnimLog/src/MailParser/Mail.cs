using System.Collections.Generic;

namespace MailParser {
	/// <summary>
	/// One row of a mail box list (MailInBox.do, MailSentBox.do ...): the mail's id, sender,
	/// first recipient, subject, whether it has been read and whether it is protected.
	/// </summary>
	public class Mail {
		public int		mail_id;				// メールID
		public string	from = string.Empty;	// 差出人
		public string	to = string.Empty;		// 宛先
		public string	subject = string.Empty;	// 件名
		public int		open_flg;				// 既読 (0:未読)
		public int		protect_flg;			// プロテクト (0:なし)

		/// <summary>
		/// Reads one row; a missing number reads as 0 and a missing name as an empty string.
		/// </summary>
		public Mail(Dictionary<string, object> dict) {
			mail_id		= ServerUtility.ToInt32(dict, "mail_id", 0);
			from		= ServerUtility.ToString(dict, "from", string.Empty);
			to			= ServerUtility.ToString(dict, "to", string.Empty);
			subject		= ServerUtility.ToString(dict, "subject", string.Empty);
			open_flg	= ServerUtility.ToInt32(dict, "open_flg", 0);
			protect_flg	= ServerUtility.ToInt32(dict, "protect_flg", 0);
		}
	}
}
