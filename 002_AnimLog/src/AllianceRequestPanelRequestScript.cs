using System.Collections;
using System.Collections.Generic;
using AllianceNS;
using UnityEngine;

// AllianceRequestPanelRequestScript
/// <summary>
/// The requests the viewer can make toward the alliance being viewed: inviting it (state), asking
/// to join it (state_2) and sharing its recruitment board (bbs_state). Each row shows the server's
/// message and button text; a tap confirms with the server's dialog text, sends the request or its
/// withdrawal, and reloads the alliance. m_SimData holds the viewer's authority in their own
/// alliance.
/// </summary>
[AddComponentMenu("")]
public class AllianceRequestPanelRequestScript : AllianceRequestPanelBaseScript
{
  // A request that the panel sends; the web request is built by the given delegate.
  public class CNetStateRequest : Shop.INetAccessRequest
  {
    public delegate ServerWebRequest Creator( ServerWebRequest.ResponseDelegate dlgt );

    protected CIResponse m_Response = new CIResponse();
    protected Creator    m_Creator;

    public void Init( Creator creator ){
      m_Creator = creator;
    }
    public override CIResponse GetCIResponse(){ return m_Response; }
    public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ){
      return m_Creator( dlgt );
    }
    // The replies carry no payload; success is judged from res_code alone.
    public override void Parse( Dictionary<string,object> dict ){
    }
  }

  private static readonly string PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";

  //-- <Member/Table>--
  public SpriteText m_TextState;
  public UIButton   m_ButtonState;
  public SpriteText m_TextState2;
  public UIButton   m_ButtonState2;
  public SpriteText m_TextBbsState;
  public UIButton   m_ButtonBbsState;
  //--
  public SIM_AllianceManage m_SimData;
  protected CNetManageRequest   m_NetManageRequest   = new CNetManageRequest();
  protected CNetAllianceRequest m_NetAllianceRequest = new CNetAllianceRequest();
  protected CNetStateRequest    m_NetStateRequest    = new CNetStateRequest();

  //-- <Function>--
  public void Restart(){
    StartCoroutine( CoRestart() );
  }

  private IEnumerator CoRestart(){
    m_Mode = EXEC_MODE.EM_INIT;
    // 0 names no alliance: the server answers for the viewer's own.
    m_NetManageRequest.Init( 0 );
    yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageRequest ) );
    if( m_NetManageRequest.IsError() ){
      m_Mode = EXEC_MODE.EM_ERROR;
      yield break;
    }
    m_SimData = m_NetManageRequest.ResponseData.data;
    Setup();
    m_Mode = EXEC_MODE.EM_NORMAL;
  }

  // Draws the three rows from the alliance being viewed.
  private void Setup(){
    SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
    SetupRow( m_TextState,    m_ButtonState,    sim.state,     sim.state_msg,     sim.button_msg );
    SetupRow( m_TextState2,   m_ButtonState2,   sim.state_2,   sim.state_2_msg,   sim.button_2_msg );
    SetupRow( m_TextBbsState, m_ButtonBbsState, sim.bbs_state, sim.bbs_state_msg, sim.bbs_button_msg );
  }

  // State 0 means nothing can be asked; a state without a button text (a board already shared)
  // shows the message only.
  private void SetupRow( SpriteText text, UIButton button, int state, string msg, string button_msg ){
    if( text != null ){
      text.Text = msg;
    }
    if( button != null ){
      bool show = ( state != 0 && !string.IsNullOrEmpty( button_msg ) );
      button.gameObject.SetActive( show );
      if( show ){
        button.Text = button_msg;
      }
    }
  }

  // private
  // 招待（1:招待する 2:招待を取り消す）
  private void TapState(){
    SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
    int alliance_id = sim.alliance_id;
    int state = sim.state;
    if( state == 1 ){
      m_NetStateRequest.Init( dlgt => SimAllianceInviteReq.callDelegate( true, dlgt, alliance_id, state, string.Empty ) );
    }
    else if( state == 2 ){
      m_NetStateRequest.Init( dlgt => SimAllianceInviteReqCancel.callDelegate( true, dlgt, alliance_id ) );
    }
    else{
      return;
    }
    StartCoroutine( CoRequestFlow( sim.dialog_msg ) );
  }

  // 加盟申請（1:申請する 2:申請を取り消す）
  private void TapState2(){
    SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
    int alliance_id = sim.alliance_id;
    if( sim.state_2 == 1 ){
      m_NetStateRequest.Init( dlgt => SimAllianceJoinReq.callDelegate( true, dlgt, alliance_id, string.Empty ) );
    }
    else if( sim.state_2 == 2 ){
      m_NetStateRequest.Init( dlgt => SimAllianceJoinReqCancel.callDelegate( true, dlgt ) );
    }
    else{
      return;
    }
    StartCoroutine( CoRequestFlow( sim.dialog_2_msg ) );
  }

  // 掲示板共有申請（1:申請する 2:申請を取り消す 3:共有中）
  private void TapBbsState(){
    SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
    int alliance_id = sim.alliance_id;
    if( sim.bbs_state == 1 ){
      m_NetStateRequest.Init( dlgt => SimAllianceBBSJoinReq.callDelegate( true, dlgt, alliance_id, string.Empty ) );
    }
    else if( sim.bbs_state == 2 ){
      m_NetStateRequest.Init( dlgt => SimAllianceBBSJoinReqCancel.callDelegate( true, dlgt, alliance_id ) );
    }
    else{
      return;
    }
    StartCoroutine( CoRequestFlow( sim.bbs_dialog_msg ) );
  }

  // Confirms with the server's dialog text, sends the prepared request, then reloads the alliance
  // so the rows show the new states.
  private IEnumerator CoRequestFlow( string dialog ){
    GameObject window = GameObject.Instantiate( ResourceManager.Load( PrefabPath + "AlcWindow_Confirm" ) ) as GameObject;
    if( window == null ){
      yield break;
    }
    SceneManager.AppendSceneRoot( window );

    GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
    AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
    if( gWnd == null || script == null ){
      yield break;
    }
    gWnd.m_Text = dialog;

    while( script.Status == AllianceWindowBaseScript.STATUS.OPEN ){
      yield return null;
    }
    AllianceWindowBaseScript.STATUS status = script.Status;
    GameObject.Destroy( window );
    if( status != AllianceWindowBaseScript.STATUS.OK ){
      yield break;
    }

    yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetStateRequest ) );
    if( m_NetStateRequest.IsError() ){
      yield break;
    }

    m_NetAllianceRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id );
    yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetAllianceRequest ) );
    if( m_NetAllianceRequest.IsError() ){
      yield break;
    }
    AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;
    Setup();
  }
}
