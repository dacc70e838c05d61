using System.Collections.Generic;

// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラスの基底
/// </summary>
// ----------------------------------------------------------------------
namespace Profile {

/// <summary>
/// One request run through ProfileNetAccessScript: CreateRequest builds the ServerWebRequest, Parse
/// reads the reply into the response that GetCIResponse returns. res_code and error hold a
/// failure of the access itself (set by the access script or a prefetch).
/// </summary>
public abstract class INetAccessRequest
{
	public int		res_code = ServerConst.COMPLETE_CODE;	// 0で成功
	public string	error = string.Empty;					// エラーの説明

	public abstract CIResponse GetCIResponse();

	public abstract ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt);

	public abstract void Parse(Dictionary<string, object> dict);

	/// <summary>
	/// Canned reply text used instead of the server; null when the request has none.
	/// </summary>
	public virtual string LoadResponseFile()
	{
		return null;
	}

	/// <summary>
	/// True when the access failed or the server answered a non-zero res_code.
	/// </summary>
	public bool IsError()
	{
		if (res_code != ServerConst.COMPLETE_CODE) {
			return true;
		}
		CIResponse resp = GetCIResponse();
		return resp != null && resp.res_code != ServerConst.COMPLETE_CODE;
	}
}

}
