/*
 * Builds a request with an empty form for WorldBbs.do, tags it with the world BBS response type,
 * and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceWorldBbs
{
	public SimAllianceWorldBbs()
	{
		
	}

	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
	{
		string stURL = ServerComWork.stBaseURL + "WorldBbs.do";

		WWWForm wwwForm = new WWWForm();

		ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbs, isTerminator);
		return sendData;
	}
}
