/*
 * Wraps the call that receives a pack selection result for the held index array given to Init.
 * CreateRequest sends that array, and Parse fills the response object owned by this request, which
 * GetCIResponse and ResponseData both return.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetPackSelectionRecieveRequest : INetAccessRequest
{
	protected int[] m_HoldIndex;

	protected SimShopPackGachaSelectionRecieveResponse m_Response = new SimShopPackGachaSelectionRecieveResponse();
	public SimShopPackGachaSelectionRecieveResponse ResponseData { get { return m_Response; } }

	/// <summary>
	/// The array is stored by reference, so changes the caller makes before CreateRequest are what
	/// gets sent.
	/// </summary>
	public void Init(int[] holdindex)
	{
		m_HoldIndex = holdindex;
	}

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// パック選択結果を受け取る API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// If Init was never called, m_HoldIndex is null when passed on.
		return SimShopPackGachaSelectionRecieve.callDelegate(true, dlgt, m_HoldIndex);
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
