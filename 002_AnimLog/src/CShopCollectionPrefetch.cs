/*
 * Sends a pack collection request that takes no parameters and keeps it in s_Result. Parse stores
 * the answer there and Error a failure code, and the ShopCollection scene reads it from there.
 */
using System.Collections.Generic;
using Shop;

/// <summary>
/// Prefetch of the pack collection for the ShopCollection scene.
/// </summary>
public static class CShopCollectionPrefetch
{
	public static CNetPackCollectionRequest s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		s_Result = new CNetPackCollectionRequest();
		return s_Result.CreateRequest(RecvWebResponseRoot);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		if (s_Result == null)
		{
			s_Result = new CNetPackCollectionRequest();
		}
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if (s_Result == null)
		{
			s_Result = new CNetPackCollectionRequest();
		}
		// A fatal error gives -1 and a non-fatal one 1, both with the generic unknown error
		// message.
		s_Result.res_code	= isFatal ? -1 : 1;
		s_Result.error		= ServerConst.GetUnknownErrorMessage();
	}
}
