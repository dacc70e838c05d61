/*
 * Wraps each mail server call in a command object. Its constructor stores the request parameters
 * and callbacks, then calls setup, which registers RequestDelegate with MailNetwork under a
 * resource key. When invoked, RequestDelegate asks the subclass's requestDelegate to build the
 * ServerWebRequest, passing Base's ResponseDelegate and the stored error delegate. MailInBox,
 * MailAuctionBox, MailSentBox and MailAddressBook build their requests through SimMailStarter; the
 * others use SimMailUpdater. ResponseDelegate hands the response to MailNetwork together with the
 * success and failure actions. Every subclass assigns its fields before setup, so the values are
 * in place even if MailNetwork calls back at once.
 */
using System.Collections.Generic;
using Utility;

namespace MailUpdater {
	/// <summary>
	/// Holds the resource key and the three callbacks shared by every request type.
	/// </summary>
	public abstract class Base {
		private string m_Name = string.Empty;
		/// <summary>
		/// Each subclass passes a fixed key here, and setup hands it to MailNetwork.Initalize.
		/// </summary>
		private string m_Resource = string.Empty;
		private ServerWebRequest.ErrorDelegate			m_ErrorDelegate;
		private System.Action<Dictionary<string, object>>	m_SuccessAction;
		private System.Action<Dictionary<string, object>>	m_FailureAction;
		
		public Base(string name, string resource, ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction) {
			
			m_Name = name;
			m_Resource = resource;
			
			m_ErrorDelegate = errorDelegate;
			m_SuccessAction = successAction;
			m_FailureAction = failureAction;
			
			if(m_Name == string.Empty) {
			}
		}
		
		/// <summary>
		/// Each subclass constructor calls this last, after its own fields are set.
		/// </summary>
		protected void setup() {
			MailNetwork.Initalize(RequestDelegate, m_Resource);
		}
		
		/// <summary>
		/// Subclasses build their request from the given delegates. Every override shown passes
		/// true as the first argument.
		/// </summary>
		protected abstract ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate);
		/// <summary>
		/// Adapts the no-argument form MailNetwork takes by binding Base's ResponseDelegate and the
		/// stored error delegate.
		/// </summary>
		private ServerWebRequest RequestDelegate() {
			return requestDelegate(ResponseDelegate, m_ErrorDelegate);
		}
		/// <summary>
		/// MailNetwork picks between the success and failure actions. Its CIResponse is returned
		/// unchanged.
		/// </summary>
		private CIResponse ResponseDelegate(ServerWebRequest request) {
			return MailNetwork.ResponseDelegate(request, m_SuccessAction, m_FailureAction);
		}
	}
	
	/// <summary>
	/// Takes no request parameters, so constructing it is enough to register the call.
	/// </summary>
	public class MailInBox		: Base {
		public MailInBox(ServerWebRequest.ErrorDelegate errorDelegate,
		                 System.Action<Dictionary<string, object>> successAction,
		                 System.Action<Dictionary<string, object>> failureAction) : base("MailInBox", "mail_in_box", errorDelegate, successAction, failureAction) {
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailStarter.MailInBox.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}

	public class MailAuctionBox		: Base {
		public MailAuctionBox(ServerWebRequest.ErrorDelegate errorDelegate,
		                 System.Action<Dictionary<string, object>> successAction,
		                 System.Action<Dictionary<string, object>> failureAction) : base("MailAuctionBox", "mail_auction_box", errorDelegate, successAction, failureAction) {
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailStarter.MailAuctionBox.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}

	public class MailSentBox	: Base {
		public MailSentBox(ServerWebRequest.ErrorDelegate errorDelegate,
						   System.Action<Dictionary<string, object>> successAction,
						   System.Action<Dictionary<string, object>> failureAction) : base("MailSentBox", "mail_sent_box", errorDelegate, successAction, failureAction) {
			setup();
		}

		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailStarter.MailSentBox.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}

	/// <summary>
	/// The lists are held by reference. Changes the caller makes before the request is built would
	/// be sent.
	/// </summary>
	public class MailSendMessage : Base {
		private List<string>	m_ToAddressList;
		private List<string>	m_CcAddressList;
		private List<string>	m_BccAddressList;
		private string			m_Subject		= string.Empty;
		private string			m_Body			= string.Empty;
		private int				m_SourceMailBoxId;
		private int				m_SourceMailId;

		public MailSendMessage(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList,
			string subject, string body, 
			int sourceMailBoxId, int sourceMailId) : base("MailSendMessage", "mail_send_message", errorDelegate, successAction, failureAction) {
			m_ToAddressList = toAddressList;
			m_CcAddressList = ccAddressList;
			m_BccAddressList = bccAddressList;
			m_Subject = subject;
			m_Body = body;

			m_SourceMailBoxId = sourceMailBoxId;
			m_SourceMailId = sourceMailId;
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailUpdater.MailSendMessage.CallDelegate(true, responseDelegate, errorDelegate, m_ToAddressList, m_CcAddressList, m_BccAddressList, m_Subject, m_Body, m_SourceMailBoxId, m_SourceMailId);
		}
	}

	/// <summary>
	/// Both language values default to -1. The five-argument constructor passes -1 for both, and
	/// the translation handler passes the selector's choices.
	/// </summary>
	public class MailShowMessage : Base {
		private int m_MailBoxId = 0;
		private int m_MailId = 0;
		private int m_LanguageFrom = -1;
		private int m_LanguageTo = -1;

		public MailShowMessage(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			int mailBoxId, int mailId, int languageFrom, int languageTo) : base("MailShowMessage", "mail_show_message", errorDelegate, successAction, failureAction) {

			m_MailBoxId = mailBoxId;
			m_MailId = mailId;
			m_LanguageFrom = languageFrom;
			m_LanguageTo = languageTo;
			setup();
		}

		/// <summary>
		/// Chains to the full constructor, so setup runs exactly once.
		/// </summary>
		public MailShowMessage(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			int mailBoxId, int mailId) : this(errorDelegate, successAction, failureAction, mailBoxId, mailId, -1, -1) {
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailUpdater.MailShowMessage.CallDelegate(true, responseDelegate, errorDelegate, m_MailBoxId, m_MailId, m_LanguageFrom, m_LanguageTo);
		}
	}

	public class MailAddressBook : Base {
		public MailAddressBook(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction) : base("MailAddressBook", "mail_address_book", errorDelegate, successAction, failureAction) {
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailStarter.MailAddressBook.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}

	/// <summary>
	/// The address list and type are passed to the request unchanged.
	/// </summary>
	public class MailAddAddressBook : Base {
		private List<string>	m_AddressList = null;
		private int				m_Type = 0;
		public MailAddAddressBook(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			List<string> addressList, int type) : base("MailAddAddressBook", "mail_add_address_book", errorDelegate, successAction, failureAction) {
			
			m_AddressList = addressList;
			m_Type = type;
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailUpdater.MailAddAddressBook.CallDelegate(true, responseDelegate, errorDelegate, m_AddressList, m_Type);
		}
	}

	public class MailRemoveAddressBook : Base {
		private List<string>	m_AddressList = null;
		public MailRemoveAddressBook(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			List<string> addressList) : base("MailRemoveAddressBook", "mail_remove_address_book", errorDelegate, successAction, failureAction) {

			m_AddressList = addressList;
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailUpdater.MailRemoveAddressBook.CallDelegate(true, responseDelegate, errorDelegate, m_AddressList);
		}
	}

	/// <summary>
	/// Sends protect and unprotect id lists together in one request for one mailbox, with the
	/// auction value.
	/// </summary>
	public class MailProtect : Base {
		private int m_MailBoxId = 0;
		private List<int> m_ProtectMailIdList;
		private List<int> m_UnprotectMailIdList;
		private int m_Auction = 0;

		public MailProtect(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			int mailBoxId, List<int> protectMailIdList, List<int> unprotectMailIdList, int auction) : base("MailProtect", "mail_protect", errorDelegate, successAction, failureAction) {
			
			m_MailBoxId = mailBoxId;
			m_ProtectMailIdList = protectMailIdList;
			m_UnprotectMailIdList = unprotectMailIdList;
			m_Auction = auction;
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailUpdater.MailProtect.CallDelegate(true, responseDelegate, errorDelegate, m_MailBoxId, m_ProtectMailIdList, m_UnprotectMailIdList, m_Auction);
		}
	}

	/// <summary>
	/// Sends the ids to open for one mailbox, with the auction value.
	/// </summary>
	public class MailOpen : Base {
		private int m_MailBoxId = 0;
		private List<int> m_OpenMailIdList;
		private int m_Auction = 0;


		public MailOpen(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			int mailBoxId, List<int> openMailIdList, int auction) : base("MailOpen", "mail_open", errorDelegate, successAction, failureAction) {
			
			m_MailBoxId = mailBoxId;
			m_OpenMailIdList = openMailIdList;
			m_Auction = auction;
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailUpdater.MailOpen.CallDelegate(true, responseDelegate, errorDelegate, m_MailBoxId, m_OpenMailIdList, m_Auction);
		}
	}

	/// <summary>
	/// Sends the ids to delete for one mailbox, with the auction value.
	/// </summary>
	public class MailDelete : Base {
		private int m_MailBoxId = 0;
		private List<int> m_DeleteMailIdList;
		private int m_Auction = 0;


		public MailDelete(ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, object>> successAction,
			System.Action<Dictionary<string, object>> failureAction,
			int mailBoxId, List<int> deleteMailIdList, int auction) : base("MailDelete", "mail_delete", errorDelegate, successAction, failureAction) {

			m_MailBoxId = mailBoxId;
			m_DeleteMailIdList = deleteMailIdList;
			m_Auction = auction;
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimMailUpdater.MailDelete.CallDelegate(true, responseDelegate, errorDelegate, m_MailBoxId, m_DeleteMailIdList, m_Auction);
		}
	}
}
