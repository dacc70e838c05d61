/*
 * Starts server requests and turns their JSON replies into a CIResponse, showing the indicator
 * once a request is accepted and stopping it when the reply is handled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UnitEditNetwork
{
	/// <summary>
	///  初期化
	/// </summary>
	public static void Initalize(Func<ServerWebRequest> requestDelegate)
	{
		// The checks short-circuit: the request is built only after Wakeup succeeds, and the
		// indicator starts only if Request accepts the request.
		if (requestDelegate != null && ServerWebAccessMain.Wakeup() && ServerWebAccessMain.Request(requestDelegate()))
		{
			UnitEditApplicationScript.StartIndicatorView();
		}
	}
	/// <summary>
	/// レスポンスのデリゲート
	/// </summary>
	public static CIResponse ResponseDelegate(ServerWebRequest request, Action<Dictionary<string, object>> successAction, Action<Dictionary<string, object>> failureAction)
	{
		CIResponse ci_response = new CIResponse();
		// Stays true unless the whole try completes, so StopIndicatorView learns whether parsing
		// or a callback threw. A missing res_code key also ends in the catch, with res_code -1.
		bool exception = true;
		try
		{
			ServerSimpleJSON json = new ServerSimpleJSON(request.stReturn, true);
			Dictionary<string, object> dict = json.parse();

			int res_code = Convert.ToInt32(dict["res_code"]);
			if (res_code == 0)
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

				if (dict.ContainsKey("error_msg"))
				{
					string exception_message = Convert.ToString(dict["error_msg"]);
					ci_response.error = ServerUtility.PrepareErrorMessage(exception_message);
				}
			}

			ci_response.res_code = res_code;

			exception = false;
		}
		catch (Exception excep)
		{
			Debug.LogWarning("Exception=" + excep);
			ci_response.res_code = -1;
			ci_response.error = excep != null ? excep.Message : null;
		}
		finally
		{
			UnitEditApplicationScript.StopIndicatorView(exception);
		}
		return ci_response;
	}
}
