/*
 * Requests the arena prize when the object starts and writes it into a scrolling text area. The
 * nested request class builds the SimArenaPrize call and parses the reply into a response object
 * that Start reads afterwards. Title and description are added only if non-empty, each followed by
 * a separator line, and the message is always added last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 報酬受け取りウィンドウのスクリプト
/// </summary>
public class PrizeWindowScript : MonoBehaviour
{
	public GameObject m_Line;
	public ReportTextAreaSystemScript	m_TextArea;
	public ShopNetAccessScript			m_NetAccess;

	/// <summary>
	/// 通信用クラス
	/// </summary>
	protected CNetArenaPrize	m_NetArenaPrize = new CNetArenaPrize();
	/// <summary>
	/// 通信用クラス内で扱う通信要求クラス
	/// </summary>
	public class CNetArenaPrize : Shop.INetAccessRequest
	{
		/// <summary>
		/// Created once per request object and filled in place by Parse, so ResponseData holds the
		/// latest reply.
		/// </summary>
		protected SimArenaPrizeResponse m_Response = new SimArenaPrizeResponse();
		public SimArenaPrizeResponse ResponseData
		{
			get{ return m_Response;}
		}
		public override CIResponse GetCIResponse(){ return m_Response; }
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{

			return SimArenaPrize.callDelegate(true, dlgt, 0);
		}
		public override void Parse( Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/// <summary>
	/// 通信開始(Start)
	/// </summary>
	IEnumerator Start()
	{
		yield return StartCoroutine(m_NetAccess.Access(m_NetArenaPrize));
		// If the request fails, the text area is left empty.
		if(m_NetArenaPrize.IsError()){ yield break; }

		// もらったデータ
		var simPrize = m_NetArenaPrize.ResponseData.data;
		if(simPrize.title.Length > 0){
			m_TextArea.AddString(simPrize.title, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
			m_TextArea.m_ScrollList.AddItem(Instantiate(m_Line) as GameObject);
		}
		if(simPrize.desc.Length > 0){
			m_TextArea.AddString(simPrize.desc, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
			m_TextArea.m_ScrollList.AddItem(Instantiate(m_Line) as GameObject);
		}
		m_TextArea.AddString(simPrize.msg, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
	}
}
