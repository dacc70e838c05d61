using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends the mail requests of MailUpdater: Initalize builds the request through the given
/// delegate and sends it at once, and ResponseDelegate reads the reply and hands its data to the
/// success action (res_code 0) or the failure action (any other code). The reply is also
/// returned as a CIResponse, so an error code goes to the common error dialog.
/// </summary>
public static class MailNetwork
{
	/// <summary>
	/// Builds one mail request with its response and error delegates.
	/// </summary>
	public delegate ServerWebRequest RequestDelegate();

	/// <summary>
	/// Builds the request named resource (e.g. "mail_in_box") and sends it.
	/// </summary>
	public static void Initalize(RequestDelegate requestDelegate, string resource)
	{
		ServerWebRequest request = requestDelegate();
		if (request == null)
		{
			Debug.LogError("MailNetwork: no request for " + resource);
			return;
		}
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(request);
	}

	/// <summary>
	/// Reads the reply of request. An unreadable reply counts as the unknown error and calls
	/// neither action; a null action is skipped.
	/// </summary>
	public static CIResponse ResponseDelegate(ServerWebRequest request,
		Action<Dictionary<string, object>> successAction,
		Action<Dictionary<string, object>> failureAction)
	{
		CIResponse response = new CIResponse();
		Dictionary<string, object> dict = null;
		try
		{
			dict = new ServerSimpleJSON(request.stReturn, true).parse();
		}
		catch (Exception e)
		{
			Debug.LogError("MailNetwork: " + e.Message);
			dict = null;
		}
		if (dict == null)
		{
			response.res_code = ServerConst.GetUnknownErrorCode();
			response.error = ServerConst.GetUnknownErrorMessage();
			return response;
		}

		if (ServerUtility.CheckResultCode(dict, response) == ServerConst.COMPLETE_CODE)
		{
			if (successAction != null)
			{
				successAction(dict);
			}
		}
		else
		{
			if (failureAction != null)
			{
				failureAction(dict);
			}
		}
		return response;
	}
}
