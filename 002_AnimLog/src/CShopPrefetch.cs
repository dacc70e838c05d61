/*
 * Keeps the pack list request in s_NetRequestPacks. Call replaces it with a fresh request, Parse
 * fills it from the response dictionary and Error marks it failed, and each of them remakes it if
 * Reset left it null.
 */
using System.Collections.Generic;
using Shop;

/// <summary>
/// Prefetch of the pack list for the Shop scene.
/// </summary>
public static class CShopPrefetch
{
	public static CNetPacksRequest s_NetRequestPacks = null;

	public static void Reset()
	{
		s_NetRequestPacks = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		s_NetRequestPacks = new CNetPacksRequest();
		return s_NetRequestPacks.CreateRequest(RecvWebResponseRoot);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		if (s_NetRequestPacks == null)
		{
			s_NetRequestPacks = new CNetPacksRequest();
		}
		s_NetRequestPacks.Parse(dict);
		return s_NetRequestPacks.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if (s_NetRequestPacks == null)
		{
			s_NetRequestPacks = new CNetPacksRequest();
		}
		// res_code is -1 for a fatal error and 1 otherwise; the type argument is never read.
		s_NetRequestPacks.res_code	= isFatal ? -1 : 1;
		s_NetRequestPacks.error		= ServerConst.GetUnknownErrorMessage();
	}
}
