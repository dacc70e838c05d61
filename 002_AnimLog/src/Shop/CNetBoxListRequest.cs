/*
 * Wraps one server call that fetches the gacha box list for the value in id. CreateRequest builds
 * the web request from id, and Parse fills the one response object this request keeps for its
 * whole lifetime. GetCIResponse and ResponseData both return that same object, so callers read
 * results from it after Parse has run.
 */
using System.Collections.Generic;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetBoxListRequest : INetAccessRequest
{
	/// <summary>
	/// リクエストするid
	/// </summary>
	public int id { get; set; }

	protected SimShopPackGachaBoxListResponse m_Response = new SimShopPackGachaBoxListResponse();
	public SimShopPackGachaBoxListResponse ResponseData { get { return m_Response; } }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// ガチャ募集所一覧取得リクエスト API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// id is read when the request is built, so it must be set before this call; an unset id
		// sends 0.
		return SimShopPackGachaBoxList.callDelegate(true, dlgt, id);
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
