/*
 * Wraps one server call that fetches a single box update list entry for the value in id.
 * CreateRequest builds the web request from id, and Parse fills the one response object owned by
 * this request. GetCIResponse and ResponseData expose that same object, so its contents are only
 * meaningful after Parse has run.
 */
using System.Collections.Generic;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetBoxUpdateListRequest : INetAccessRequest
{
	/// <summary>
	/// リクエストするid
	/// </summary>
	public int id { get; set; }

	protected SimShopPackGachaBoxUpdateListResponse m_Response = new SimShopPackGachaBoxUpdateListResponse();
	public SimShopPackGachaBoxUpdateListResponse ResponseData { get { return m_Response; } }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// 組み合わせリスト予告（復活用）１件取得リクエスト API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// id is read here, so it must be assigned before the request is built; left unset it is
		// sent as 0.
		return SimShopPackGachaBoxUpdateList.callDelegate(true, dlgt, id);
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
