/*
 * Sends a server request and handles its JSON reply. Initalize builds the request from the
 * caller's delegate, submits it and shows the busy indicator. ResponseDelegate then parses the
 * reply and passes the map to the caller's action when res_code is 0; otherwise it stores the
 * error message and code. Any exception, such as a missing key or a throwing action, becomes the
 * response error, and the indicator is hidden in every case.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤー死亡時の通信処理
/// </summary>
public class PlayerDeadNetwork
{
	//--------------------------------------------------------------------------
	/// <summary>
	/// 通信リクエストを送信する
	/// </summary>
	public static void Initalize(System.Func<ServerWebRequest> requestDelegate)
	{
		// With a null delegate nothing is sent and no indicator is shown.
		if (requestDelegate != null)
		{
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(requestDelegate());
			// 通信中アイコンを表示させる
			IndicatorView.Start();
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// WebAPIのデリゲート
	/// </summary>
	public static CIResponse ResponseDelegate(ServerWebRequest request, System.Action<Dictionary<string, object>> action)
	{
		// 返却オブジェクトの初期化
		CIResponse response = new CIResponse();

		try
		{
			// JSON解析
			ServerSimpleJSON j = new ServerSimpleJSON(request.stReturn, true);
			Dictionary<string, object> map = j.parse();

			// ゲームとしての結果
			int res_code = System.Convert.ToInt32(map["res_code"]);

			// For example, res_code 0 invokes the action, while res_code 5 records error_msg and
			// sets res_code to 5.
			if (res_code == 0)
			{
				action.Invoke(map);
			}
			else
			{
				// エラー情報を取得
				string error_message = System.Convert.ToString(map["error_msg"]);
				response.error = ServerUtility.PrepareErrorMessage(error_message);
				response.res_code = res_code;
			}
		}
		catch (System.Exception ex)
		{
			if (ex != null)
			{
				response.error = ex.Message;
			}
			else
			{
				response.error = null;
			}
		}
		finally
		{
			// 通信中アイコンを非表示にする
			IndicatorView.Stop();
		}

		// On success no error is set here, so callers can tell the outcomes apart by the error
		// field.
		return response;
	}
}
