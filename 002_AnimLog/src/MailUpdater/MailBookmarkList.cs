/*
 * Request wrapper for the mail bookmark list. The constructor passes its name, key and callbacks
 * to Base and runs setup, and requestDelegate builds the request through
 * SimMailUpdater.MailBookmarkList.CallDelegate.
 */
namespace MailUpdater {
	
	public class MailBookmarkList : Base
	{
		public MailBookmarkList (ServerWebRequest.ErrorDelegate errorDelegate,
		                       System.Action<System.Collections.Generic.Dictionary<string, object>> successAction,
		                       System.Action<System.Collections.Generic.Dictionary<string, object>> failureAction)
			: base("MailBookmarkList", "mail_bookmark_list", errorDelegate, successAction, failureAction)
		{
			setup();
		}
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailBookmarkList.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}
}
