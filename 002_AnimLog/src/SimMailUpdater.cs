/*
 * Builds the requests that act on mails and the address book. Each nested CallDelegate fills its
 * own WWWForm and hands it to the shared request helper. The helper prefixes the base URL and tags
 * every request SimMailUpdater, so one response type covers all of these operations. List
 * arguments go through addList, which repeats one field name for each value.
 */
using UnityEngine;
using System.Collections.Generic;

// メールを操作する通信
public class SimMailUpdater
{
	/// <summary>
	/// Unlike the list requests, the caller supplies the form here, so each operation decides its
	/// own fields.
	/// </summary>
	private static ServerWebRequest request(string action, WWWForm form, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
	{
		string url = ServerComWork.stBaseURL + action;
		return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, errDlgt);
	}

	// Each value of a list is sent as one field of the given name; a null list sends none.
	private static void addList<T>(WWWForm form, string name, List<T> list)
	{
		// An empty list also adds nothing, so the form then has no field of that name at all.
		if (list == null) return;
		foreach (T value in list) {
			// Each value becomes its text form in list order; for example, List<int> {3, 7} under
			// mail_id gives two fields, mail_id=3 and mail_id=7.
			form.AddField(name, System.Convert.ToString(value));
		}
	}

	// メール送信: 宛先(To/Cc/Bcc)、件名、本文、返信・転送元のメール
	public class MailSendMessage
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList,
		                                            string subject, string body, int sourceMailBoxId, int sourceMailId)
		{
			WWWForm form = new WWWForm();
			addList(form, "to", toAddressList);
			addList(form, "cc", ccAddressList);
			addList(form, "bcc", bccAddressList);
			// A null subject or body is sent as an empty field rather than left out, so both
			// fields are always present.
			form.AddField("subject", (subject != null) ? subject : string.Empty);
			form.AddField("body", (body != null) ? body : string.Empty);
			form.AddField("source_mail_box_id", sourceMailBoxId);
			form.AddField("source_mail_id", sourceMailId);
			return request("MailSendMessage.do", form, isTerminator, dlgt, errDlgt);
		}
	}

	// メール表示: 翻訳するときは元と先の言語 (-1:翻訳しない)
	public class MailShowMessage
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            int mailBoxId, int mailId, int languageFrom, int languageTo)
		{
			WWWForm form = new WWWForm();
			form.AddField("mail_box_id", mailBoxId);
			form.AddField("mail_id", mailId);
			// Both languages must be zero or more for either to be sent. For example, from 1 to -1
			// sends neither, and the form carries no translation fields.
			if (languageFrom >= 0 && languageTo >= 0) {
				form.AddField("language_from", languageFrom);
				form.AddField("language_to", languageTo);
			}
			return request("MailShowMessage.do", form, isTerminator, dlgt, errDlgt);
		}
	}

	// アドレス帳に追加
	public class MailAddAddressBook
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            List<string> addressList, int type)
		{
			WWWForm form = new WWWForm();
			// Every address goes in its own address field, while type is sent once for the whole
			// batch.
			addList(form, "address", addressList);
			form.AddField("type", type);
			return request("MailAddAddressBook.do", form, isTerminator, dlgt, errDlgt);
		}
	}

	// アドレス帳から削除
	public class MailRemoveAddressBook
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            List<string> addressList)
		{
			WWWForm form = new WWWForm();
			// Only addresses are sent, so a null or empty list gives a form with no fields.
			addList(form, "address", addressList);
			return request("MailRemoveAddressBook.do", form, isTerminator, dlgt, errDlgt);
		}
	}

	// 保護と保護解除
	public class MailProtect
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            int mailBoxId, List<int> protectMailIdList, List<int> unprotectMailIdList, int auction)
		{
			WWWForm form = new WWWForm();
			form.AddField("mail_box_id", mailBoxId);
			// Ids to protect and ids to unprotect can go in one call; each list becomes its own
			// repeated field, and either list may be null.
			addList(form, "protect_mail_id", protectMailIdList);
			addList(form, "unprotect_mail_id", unprotectMailIdList);
			form.AddField("auction", auction);
			return request("MailProtect.do", form, isTerminator, dlgt, errDlgt);
		}
	}

	// 既読にする
	public class MailOpen
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            int mailBoxId, List<int> openMailIdList, int auction)
		{
			WWWForm form = new WWWForm();
			form.AddField("mail_box_id", mailBoxId);
			// The ids to mark read use the field name mail_id, as MailDelete does, so only the
			// action tells the two apart.
			addList(form, "mail_id", openMailIdList);
			form.AddField("auction", auction);
			return request("MailOpen.do", form, isTerminator, dlgt, errDlgt);
		}
	}

	// 削除
	public class MailDelete
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            int mailBoxId, List<int> deleteMailIdList, int auction)
		{
			WWWForm form = new WWWForm();
			form.AddField("mail_box_id", mailBoxId);
			addList(form, "mail_id", deleteMailIdList);
			form.AddField("auction", auction);
			return request("MailDelete.do", form, isTerminator, dlgt, errDlgt);
		}
	}

	// ブックマーク一覧
	public class MailBookmarkList
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
		{
			// This request takes no parameters, so a fresh empty form is passed.
			return request("MailBookmarkList.do", new WWWForm(), isTerminator, dlgt, errDlgt);
		}
	}
}
