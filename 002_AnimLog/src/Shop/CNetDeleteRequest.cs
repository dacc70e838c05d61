/*
 * Wraps the server call that deletes one monster, identified by the unique id given to Init.
 * CreateRequest sends that id, and Parse fills the response object kept for the request's
 * lifetime, which GetCIResponse and ResponseData both return. LoadResponseFile supplies a bundled
 * canned response text in place of a server reply.
 */
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラス
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

public class CNetDeleteRequest : INetAccessRequest
{
	protected int m_UniqueID;

	protected SimMonsterDeleteResponse m_Response = new SimMonsterDeleteResponse();
	public SimMonsterDeleteResponse ResponseData { get { return m_Response; } }

	/// <summary>
	/// Must be called before CreateRequest, which reads m_UniqueID; without it the id sent is 0.
	/// </summary>
	public void Init(int u_id)
	{
		m_UniqueID = u_id;
	}

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	/// <summary>
	/// データの削除 API実行
	/// </summary>
	/// <param name="dlgt">処理結果の代理人(delegate)</param>
	/// <returns>通信用のハンドラ</returns>
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimMonsterDelete.callDelegate(true, dlgt, m_UniqueID);
	}

	/// <summary>
	/// レスポンスの中身を手軽に取り出せる用 テキストファイル
	/// </summary>
	public override string LoadResponseFile()
	{
		// Loads the bundled response text asset, makes a copy of it and keeps only its text
		// string.
		TextAsset textasset = Instantiate(ResourceManager.Load("lormenia_response/MonsterDelete", typeof(TextAsset))) as TextAsset;
		string dest = textasset.text;
		textasset = null;
		// The local reference is cleared first so the copied asset is not held by this method when
		// unused assets are unloaded; only the extracted string survives.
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
