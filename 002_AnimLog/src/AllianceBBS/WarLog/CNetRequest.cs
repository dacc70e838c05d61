/*
 * Requests one page of alliance war summaries. Init stores the page number. CreateRequest passes
 * it to callDelegate, which posts it as the "page" form field to WarSummaryList.do. Parse fills
 * the SimResponse that GetCIResponse and ResponseData both return. Init must run before
 * CreateRequest, or the default page 0 is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shop;

namespace AllianceBBS.WarLog
{
	public class CNetRequest : INetAccessRequest
	{
		protected int m_PageIndex;
		protected SimResponse m_Response = new SimResponse();
		public SimResponse ResponseData
		{
			get
			{
				return m_Response;
			}
		}
		public void Init(int _page_index)
		{
			m_PageIndex = _page_index;
		}
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate _delegete)
		{
			return callDelegate(true, _delegete, m_PageIndex);
		}
		/// <summary>
		/// Static, so the request can be built without an instance; _is_terminator is handed to
		/// ServerWebRequest unchanged.
		/// </summary>
		public static ServerWebRequest callDelegate(bool _is_terminator, ServerWebRequest.ResponseDelegate _delegete, int _page_index)
		{
			string url = ServerComWork.stBaseURL + "WarSummaryList.do";
			WWWForm form = new WWWForm();
			// The number is sent as given. The war-log panel adds one to its zero-based index, so
			// its first page goes out as 1.
			form.AddField("page", _page_index);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, _delegete, ServerConst.RESPONSE_TYPE.SimAllianceWarSummary, _is_terminator, null, false);
		}
		public override string LoadResponseFile()
		{
			TextAsset text = UnityEngine.Object.Instantiate(ResourceManager.Load("WarSummaryList", typeof(TextAsset))) as TextAsset;
			string retStr = text.text;
			text = null;
			Resources.UnloadUnusedAssets();
			return retStr;
		}
		public override void Parse(Dictionary<string, object> _dic)
		{
			m_Response.Parse(_dic);
		}
	}
}
