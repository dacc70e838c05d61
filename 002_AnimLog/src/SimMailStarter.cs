/*
 * Builds the requests that open the mail lists: the inbox, the auction notices, the sent box and
 * the address book. Each nested CallDelegate only names its action for the shared request helper.
 * That helper posts an empty form with the common header and tags every request SimMailStarter, so
 * one response type serves all four lists.
 */
using UnityEngine;

// メールの一覧を開く通信
public class SimMailStarter
{
	/// <summary>
	/// The action name is appended to the base URL, and errDlgt is passed on to ServerWebRequest
	/// together with dlgt.
	/// </summary>
	private static ServerWebRequest request(string action, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
	{
		string url = ServerComWork.stBaseURL + action;
		WWWForm form = new WWWForm();
		return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMailStarter, isTerminator, errDlgt);
	}

	// 受信箱
	public class MailInBox
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
		{
			return request("MailInBox.do", isTerminator, dlgt, errDlgt);
		}
	}

	// オークションのお知らせ
	public class MailAuctionBox
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
		{
			return request("MailAuctionBox.do", isTerminator, dlgt, errDlgt);
		}
	}

	// 送信箱
	public class MailSentBox
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
		{
			return request("MailSentBox.do", isTerminator, dlgt, errDlgt);
		}
	}

	// アドレス帳
	public class MailAddressBook
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
		{
			return request("MailAddressBook.do", isTerminator, dlgt, errDlgt);
		}
	}
}
