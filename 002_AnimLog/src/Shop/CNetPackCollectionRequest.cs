/*
 * Wraps the pack collection fetch, which takes no request parameters. CreateRequest builds the
 * call, Parse fills the single response object owned by this request, and GetCIResponse and
 * ResponseData both return that object. LoadResponseFile returns a bundled canned reply text,
 * loaded and released in the same way as the other shop requests.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス パックコレクションのリクエストクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetPackCollectionRequest : INetAccessRequest
{
	protected SimShopPackCollectionResponse m_Response = new SimShopPackCollectionResponse();
	public SimShopPackCollectionResponse ResponseData { get { return m_Response; } }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// パックコレクション取得 API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// No state feeds this call, so the same instance can be sent again without any setup.
		return SimShopPackCollection.callDelegate(true, dlgt);
	}

	/// <summary>
	/// レスポンスの中身を手軽に取り出せる用 テキストファイル
	/// </summary>
	public override string LoadResponseFile()
	{
		// Copies the bundled asset, takes its text, then drops the reference and unloads unused
		// assets so only the returned string stays in memory.
		TextAsset textasset = Instantiate(ResourceManager.Load("lormenia_response/PackCollection", typeof(TextAsset))) as TextAsset;
		string dest = textasset.text;
		textasset = null;
		Resources.UnloadUnusedAssets();

		return dest;
	}

	/// <summary>
	/// レスポンスをパース。独自データに変換
	/// </summary>
	/// <param name="dict">パース前のレスポンス</param>
	public override void Parse(Dictionary<string, object> dict)
	{
		m_Response.Parse(dict);
	}
};

}
