/*
 * Builds a request that posts alliance_id and relation_type to AllianceManageRelationAccept.do,
 * tags it with the SimAllianceRelation response type (the same tag the relation list request
 * uses), and returns it.
 */
using UnityEngine;

public class SimAllianceRelationAccept
{
	public SimAllianceRelationAccept()
	{

	}
	
	public static ServerWebRequest callDelegate( bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _alliance_id, int _relation_type )
	{
		string url = ServerComWork.stBaseURL + "AllianceManageRelationAccept.do";
		
		WWWForm form = new WWWForm();
		form.AddField( "alliance_id", _alliance_id );
		form.AddField( "relation_type", _relation_type );
		
		ServerWebRequest sendData = new ServerWebRequest( url, form, ServerComWork.hsHeader, _delegate, ServerConst.RESPONSE_TYPE.SimAllianceRelation, _is_terminator );
		return sendData;
	}
}
