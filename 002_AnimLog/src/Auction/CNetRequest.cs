using System.Collections.Generic;

namespace Auction
{
	/// <summary>
	/// One auction request for AuctionNetAccessScript: the Sim request's call, and what reads a
	/// successful reply. Its CIResponse carries the access's result, so a refusal goes to the
	/// common error dialog.
	/// </summary>
	public class CNetRequest : INetAccessRequest
	{
		public delegate ServerWebRequest CallDelegate(ServerWebRequest.ResponseDelegate dlgt);

		private CallDelegate m_Call;
		private System.Action<Dictionary<string, object>> m_Parse;

		public CNetRequest(CallDelegate call, System.Action<Dictionary<string, object>> parse)
		{
			m_Call = call;
			m_Parse = parse;
		}

		public override CIResponse GetCIResponse()
		{
			return new CIResponse(res_code, error);
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return m_Call(dlgt);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			if (m_Parse != null)
			{
				m_Parse(dict);
			}
		}
	}
}
