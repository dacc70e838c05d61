/*
 * Wraps the pack lineup fetch for the pack id given to Init. CreateRequest sends that id, and
 * Parse fills the single response object owned by this request, which GetCIResponse and
 * ResponseData expose. LoadResponseFile returns a bundled canned reply text, loaded and released
 * like the other shop requests.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetPackLineupRequest : INetAccessRequest
{
	protected int m_PackID;

	protected SimShopPackGachaListResponse m_Response = new SimShopPackGachaListResponse();
	public SimShopPackGachaListResponse ResponseData { get { return m_Response; } }

	/// <summary>
	/// Must precede CreateRequest; an instance that never had Init called sends pack id 0.
	/// </summary>
	public void Init(int packid)
	{
		m_PackID = packid;
	}

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// パックラインナップリスト API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// The stored pack id is passed as the only argument of the list call.
		int id = m_PackID;
		return SimShopPackGachaList.callDelegate(true, dlgt, id);
	}

	/// <summary>
	/// レスポンスの中身を手軽に取り出せる用 テキストファイル
	/// </summary>
	public override string LoadResponseFile()
	{
		// Always the same canned lineup, whatever pack id was stored.
		TextAsset textasset = Instantiate(ResourceManager.Load("lormenia_response/GachaList", typeof(TextAsset))) as TextAsset;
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
