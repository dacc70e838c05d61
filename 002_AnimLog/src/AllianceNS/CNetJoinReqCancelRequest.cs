/*
 * Handles the alliance join-request cancel call for the shop network layer: CreateRequest builds
 * the web call around the caller's delegate, Parse fills the one response object that
 * GetCIResponse and ResponseData expose, and LoadResponseFile reads JSON from a bundled text
 * resource.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS 
{
  public class CNetJoinReqCancelRequest : Shop.INetAccessRequest
  {
    protected SimAllianceJoinReqCancelResponse m_Response = new SimAllianceJoinReqCancelResponse();
    //-- <Propert/y>---------------------------
    public SimAllianceJoinReqCancelResponse ResponseData{ get { return m_Response; } }

    //---<Public/Method>------------------------------

    // INetAccessRequest
    public override CIResponse GetCIResponse(){ return m_Response; }
    public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ){
      return ( SimAllianceJoinReqCancel.callDelegate(true, dlgt));
    }
    public override string LoadResponseFile(){

      TextAsset resNetOrg           = UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceJoinReqCancel", typeof(TextAsset))) as TextAsset;
      string strJson = resNetOrg.text;
      resNetOrg = null;
      // Clearing the reference first lets the unload free the instantiated copy once its text has
      // been read.
      Resources.UnloadUnusedAssets();
      return strJson;
    }
    public override void Parse( Dictionary<string,object> dict ){
      m_Response.Parse( dict );
    }
  }
}
