/*
 * Wraps the monster sale call. Init stores the monster's unique id and a price, and CreateRequest
 * sends both. Parse fills the response object owned by this request, which GetCIResponse and
 * ResponseData both return. LoadResponseFile supplies a bundled canned reply text in place of a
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

public class CNetSellRequest : INetAccessRequest
{
	protected int m_MonsterUID;
	protected int m_Price;

	protected SimAuctionSellResponse m_Response = new SimAuctionSellResponse();
	public SimAuctionSellResponse ResponseData { get { return m_Response; } }

	/// <summary>
	/// Must run before CreateRequest; the id goes into m_MonsterUID, and both values default to 0
	/// if Init is skipped.
	/// </summary>
	public void Init(int id, int price)
	{
		m_MonsterUID = id;
		m_Price = price;
	}

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// モンスター売却 API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// Argument order is monster unique id first, then price.
		return SimAuctionSell.callDelegate(true, dlgt, m_MonsterUID, m_Price);
	}

	/// <summary>
	/// レスポンスの中身を手軽に取り出せる用 テキストファイル
	/// </summary>
	public override string LoadResponseFile()
	{
		// Loads its canned reply from a different resource folder than the other shop requests,
		// using the same copy-and-release steps.
		TextAsset textasset = Instantiate(ResourceManager.Load("desert_response/AuctionSell", typeof(TextAsset))) as TextAsset;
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
