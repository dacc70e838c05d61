/*
 * Wraps the pack gacha draw call. Init stores the gacha id, the pack slot index and a call type,
 * and CreateRequest sends them in that order. Parse fills the response object owned by this
 * request, which GetCIResponse and ResponseData both return. LoadResponseFile returns one fixed
 * canned reply, whatever values were passed to Init.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetPackExecRequest : INetAccessRequest
{
	protected int m_ID;
	protected int m_Index;
	protected int m_CallType;
	protected SimShopPackGachaExecResponse m_Response = new SimShopPackGachaExecResponse();
	public SimShopPackGachaExecResponse ResponseData { get { return m_Response; } }

	/// <summary>
	/// Must run before CreateRequest; call_type defaults to 0 when the caller does not pass it.
	/// </summary>
	public void Init(int id, int index, int call_type = 0)
	{
		m_ID = id;
		m_Index = index;
		m_CallType = call_type;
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
		// Maps the stored fields onto the server arguments: m_ID becomes the gacha id and m_Index
		// the pack number. For example, Init(5, 1) sends gacha 5, pack 1, call type 0.
		int gacha_id = m_ID;
		int pack_no = m_Index;
		int call_type = m_CallType;
		return SimShopPackGachaExec.callDelegate(true, dlgt, gacha_id, pack_no, call_type);
	}

	/// <summary>
	/// レスポンスの中身を手軽に取り出せる用 テキストファイル
	/// </summary>
	public override string LoadResponseFile()
	{
		// Always loads the same canned draw result, regardless of the id, index or call type given
		// to Init.
		TextAsset textasset = Instantiate(ResourceManager.Load("lormenia_response/GachaExec_Cristal_1", typeof(TextAsset))) as TextAsset;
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
