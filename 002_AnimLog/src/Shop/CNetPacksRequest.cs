/*
 * Wraps the fetch of the pack list, which takes no request parameters. CreateRequest builds the
 * call, and Parse fills the single response object kept for this request's lifetime; GetCIResponse
 * and ResponseData both return it. LoadResponseFile returns a bundled canned reply text in place
 * of a server reply.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス リクエストクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetPacksRequest : INetAccessRequest
{
	protected SimShopPackGachaResponse m_Response = new SimShopPackGachaResponse();
	public SimShopPackGachaResponse ResponseData { get { return m_Response; } }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// パック一覧（部屋）取得 API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// No fields feed this call, so a fresh instance can be sent without any Init step.
		return SimShopPackGacha.callDelegate(true, dlgt);
	}

	/// <summary>
	/// レスポンスの中身を手軽に取り出せる用 テキストファイル
	/// </summary>
	public override string LoadResponseFile()
	{
		// Copies the bundled text asset, keeps only its string, and releases the copy with
		// UnloadUnusedAssets.
		TextAsset textasset = Instantiate(ResourceManager.Load("lormenia_response/Gacha", typeof(TextAsset))) as TextAsset;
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
}

}
