/*
 * Wraps the purchase history fetch, which has no request parameters. CreateRequest builds the
 * call, and Parse fills the response object kept for this request's lifetime; GetCIResponse and
 * ResponseData both return it. LoadResponseFile returns a bundled canned reply text in place of a
 * server reply.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetPackHistoryRequest : INetAccessRequest
{
	protected SimShopPackHistoryResponse m_Response = new SimShopPackHistoryResponse();
	public SimShopPackHistoryResponse ResponseData { get { return m_Response; } }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// 購入履歴一覧 API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// Nothing needs to be set up first; the call carries no arguments beyond the delegate.
		return SimShopPackHistory.callDelegate(true, dlgt);
	}

	/// <summary>
	/// レスポンスの中身を手軽に取り出せる用 テキストファイル
	/// </summary>
	public override string LoadResponseFile()
	{
		// Copies the bundled text asset, keeps its string and releases the copy through
		// UnloadUnusedAssets.
		TextAsset textasset = Instantiate(ResourceManager.Load("lormenia_response/PackHistory", typeof(TextAsset))) as TextAsset;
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
