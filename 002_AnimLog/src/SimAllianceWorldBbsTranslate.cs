/*
 * Asks the server to translate one board message and holds the translated text. callDelegate posts
 * the thread id, message id and both language ids to the WorldBbsTranslate endpoint. The
 * response's Parse then reads the single "body" string into a new data object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 連合掲示板翻訳
/// </summary>
public class SimAllianceWorldBbsTranslate
{
	public static ServerWebRequest callDelegate(  Boolean isTerminator, ServerWebRequest.ResponseDelegate dlgt
	                                            , int thread_id, int message_id, int lang_from, int lang_to )
	{
		//----------------------------------------
		//	URLとヘッダーを作成
		//----------------------------------------
		String url  = ServerComWork.stBaseURL + "WorldBbsTranslate.do";
		
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		// All four ids go through the int overload of AddField, and the language values are passed
		// exactly as given.
		form.AddField( "thread_id", thread_id );
		form.AddField( "message_id", message_id );
		form.AddField( "lang_from", lang_from );
		form.AddField( "lang_to", lang_to );

		ServerWebRequest www = new ServerWebRequest( url,
	                                                  				form,
		                                             				ServerComWork.hsHeader,
		                                             				dlgt,
		                                             				ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsTranslate,
		                                             				isTerminator );
		return( www );
	}
}

///=====================================================================================================================
/// 連合掲示板翻訳返答データ型
///=====================================================================================================================
public class SIM_AllianceWorldBbsTranslate
{
	public string body;
};

///=====================================================================================================================
/// 連合掲示板翻訳 レスポンス
///=====================================================================================================================
public class SimAllianceWorldBbsTranslateResponse : CIResponse
{
	public SIM_AllianceWorldBbsTranslate data;

	public SimAllianceWorldBbsTranslateResponse ()
	{
		res_code = 0;
		error = string.Empty;
	}

	///---------------------------------------------------------------------------------------------
	/// メインデータ
	///---------------------------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict )
	{
		// Each Parse call builds a new data object, replacing the previous one.
		data = new SIM_AllianceWorldBbsTranslate();

		// The "body" key must be present or the indexer throws; a null value becomes an empty
		// string through Convert.ToString.
		data.body = System.Convert.ToString(dict["body"]);
	}
};
