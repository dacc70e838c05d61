/*
 * Wraps the selection draw call, which runs in one of two modes chosen by which Init overload was
 * called last. The id and index overload clears the held indices, and the array overload sets id
 * and index to -1. CreateRequest sends whichever mode is active, and Parse fills the response
 * object that GetCIResponse and ResponseData both return.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetPackSelectionExecRequest : INetAccessRequest
{
	protected int m_ID;
	protected int m_Index;
	protected int[] m_HoldIndex;

	protected SimShopPackGachaSelectionExecResponse m_Response = new SimShopPackGachaSelectionExecResponse();
	public SimShopPackGachaSelectionExecResponse ResponseData { get { return m_Response; } }

	/// <summary>
	/// Selects the id and index mode; m_HoldIndex is reset to null so a previous array does not
	/// take priority.
	/// </summary>
	public void Init(int id, int index)
	{
		m_ID = id;
		m_Index = index;
		m_HoldIndex = null;
	}

	/// <summary>
	/// Selects the held index mode; id and index become -1, but only the array is sent.
	/// </summary>
	public void Init(int[] holdindex)
	{
		m_ID = -1;
		m_Index = -1;
		m_HoldIndex = holdindex;
	}

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// パック情報　API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// A non-null array wins. Init(new int[0]) still takes this branch, because only null falls
		// back to id and index.
		if (m_HoldIndex != null) {
			return SimShopPackGachaSelectionExec.callDelegate(true, dlgt, m_HoldIndex);
		} else {
			return SimShopPackGachaSelectionExec.callDelegate(true, dlgt, m_ID, m_Index);
		}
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
