using System.Collections.Generic;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラスの基底
/// </summary>
// ----------------------------------------------------------------------
namespace Auction
{
	/// <summary>
	/// One request run through AuctionNetAccessScript: CreateRequest builds the ServerWebRequest,
	/// Parse reads the reply into the response that GetCIResponse returns. res_code and error hold
	/// a failure of the access itself; Clear empties them before each access.
	/// </summary>
	public abstract class INetAccessRequest
	{
		public int		res_code = ServerConst.COMPLETE_CODE;	// 0で成功
		public string	error = string.Empty;					// エラーの説明

		public abstract CIResponse GetCIResponse();

		public abstract ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt);

		public abstract void Parse(Dictionary<string, object> dict);

		/// <summary>
		/// Forgets the result of the previous access.
		/// </summary>
		public virtual void Clear()
		{
			res_code = ServerConst.COMPLETE_CODE;
			error = string.Empty;
		}

		/// <summary>
		/// True when this request must always be answered from its canned reply.
		/// </summary>
		public virtual bool ForceDumyAccess()
		{
			return false;
		}

		/// <summary>
		/// Canned reply text used instead of the server; null when the request has none.
		/// </summary>
		public virtual string LoadResponseFile()
		{
			return null;
		}
	}
}
