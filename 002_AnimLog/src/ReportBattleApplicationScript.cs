/*
 * Shows one battle report: it loads the report's details, fills in the result text, win/lose
 * sprites, player panels and card list, and offers ways to leave for other scenes. Start sets up
 * the buttons for arena or normal mode, then CoStart either takes a prefetched detail request or
 * sends its own, and only then runs Init. Static contexts (ReportContextScript,
 * AllianceBBSContextScript, AppGlobal) carry alliance mode, arena mode and BBS origin into the
 * scene, and every leaving handler writes them back before fading out. Back-button handlers are
 * stacked on QuitManager: TapReturn for the scene, OnBackButton while unit info shows,
 * TapTutorialWindow during the tutorial. Each is popped in reverse order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//
// シーン： 戦闘リプレイ >  戦闘シーン昇格
//
[AddComponentMenu("")]
public class ReportBattleApplicationScript : MonoBehaviour {

  /// <summary>
  /// Read from AppGlobal in Start. It picks the button set and which list scene TapDuel loads, and
  /// it is written back to AppGlobal before leaving.
  /// </summary>
  protected AppGlobal.ArenaTransition m_Mode;
  
  public ReportBattleLogPlayerScript SimpleLogPlayer;
  public UIManager uiManager;
  /// <summary>
  /// Holds the GenericWindow found after a menu tap. While it is set, TapMenu does nothing.
  /// CloseWindow destroys it and clears it.
  /// </summary>
  protected GameObject OuterUI = null;
  public ShopNetAccessScript NetAccess;
  public ReportTextAreaSystemScript BattleReportTextArea;
  public UIStateToggleBtn BattleInfoButton;
  public ReportBattleCardControlScript CardControl;
  public ReportBattlePlayerInfoScript AttackPlayerInfo;
  public ReportBattlePlayerInfoScript DefensePlayerInfo;
  public PackedSprite AttackWinLose;
  public PackedSprite DefensekWinLose;
  public SystemText_SharedScript m_AttackNameText;
  public SystemText_SharedScript m_DefenseNameText;
  public UIButton m_NextBattleButton,m_BeforeBattleButton;
  public UIButton m_SimpleLogButton,m_AnimationLogButton;
  public GameObject[] m_BtnsNormal,m_BtnsArena;
  public UIButton m_DuelButton;
  public CommonButton m_MenuBtn;
  public UIButton m_LogAddBtn;
  
  /// <summary>
  /// True only while OnBackButton is registered with QuitManager, so ClearBattleInfoBack pops its
  /// frame at most once per push.
  /// </summary>
  private bool m_bBattleInfoBack = false;

  /// <summary>
  /// Created here so CoStart can Init it. WaitPrefetch may replace it with the prefetched result.
  /// Every later step reads the response from this one object.
  /// </summary>
  protected ReportNS.CNetBattleDetailRequest NetBattleDetailRequest = new ReportNS.CNetBattleDetailRequest();
  /// <summary>
  /// Alliance mode captured in Awake while the shared context is reset. It is restored into the
  /// context by each leaving handler.
  /// </summary>
  private bool m_AllianceMode;

  /// <summary>
  /// m_BBSMode is set when the scene was entered from the alliance BBS. m_BBSShowMode is set when
  /// the BBS is only displaying the report.
  /// </summary>
  private bool m_BBSMode,m_BBSShowMode;

  /// <summary>
  /// Shorter fade used only when the next scene is this same ReportBattle scene.
  /// </summary>
  private static float ReportFadeTime = 0.1f;

  private void SetObjectsState( GameObject[] objects , bool state )
  {
    foreach( GameObject obj in objects )
    {
      obj.SetActive(state);
    }
  }

  // override  --------------------------------------------
  
  private void Awake()
  {
    m_BBSMode = AllianceBBSContextScript.RecvTansitionAddReport();
    m_BBSShowMode  = AllianceBBSContextScript.s_ShowMode;
    // The add-log button is shown only when entered from the BBS and not in show mode.
    if( !m_BBSMode || m_BBSShowMode){
      m_LogAddBtn.gameObject.SetActive(false);
    }

    m_AllianceMode = ReportContextScript.GetAllianceMode();
    // The alliance flag is cleared in the shared context at once. TapReturn, TapBattleScene and
    // BackToBBS put m_AllianceMode back before leaving.
    ReportContextScript.SetAllianceMode( false );

    // The handlers that leave for Report, AnimationLog or the BBS set this back to false.
    ReportContextScript.SetDestroyFlg(true);
    BattleInfoButton.SetToggleState( BattleInfoButton.GetStateIndex("OFF") );
    // Starts in card-info view. The ClearBattleInfoBack inside SetShowMode is a no-op here because
    // no back frame has been pushed yet.
    ToggleBattleInfos(false);
  }
  
  private void OnDestroy()
  {
    // Pops the unit-info back frame first, if any, so that the TapReturn frame pushed in Start is
    // the one popped next.
    ClearBattleInfoBack();
    QuitManager.UnregisterBackDelegate(TapReturn);
    QuitManager.PopBackDelegate();
    ReportContextScript.OnSceneChange();
  }

  // private  --------------------------------------------
  
  // 結果
  private void SetResult( SimReportBattleDetailResponse response )
  {
    // Rebuilds the scrolling result text from the response's data string.
    if( BattleReportTextArea == null ) return;

    BattleReportTextArea.Clear();
    if ( ReportContextScript.Current != null ) {
      // The timestamp and result header lines are added only when a current report is set.
      BattleReportTextArea.AddLine( Report.TimeStampText() );
      BattleReportTextArea.AddLine( Report.ResultText() );
    }
    ReportParseResult.Parser parser = new ReportParseResult.Parser();
    
    ReportParseResult.ColorMessage[] colmsg = parser.Parse( response.data );
    parser = null;
    if( colmsg == null || colmsg.Length <= 0 ) return;
    for( int t = 0 ; t < colmsg.Length ; t++ )
    {
      ReportParseResult.ColorMessage col = colmsg[t];
      if( col == null ) continue;

      string temp = col.message;
      // Lines in any colour other than white get a two-space indent, so a coloured line is shown
      // as "  text".
      if( col.col != Color.white ){
        temp = "  "+temp;
      }
      BattleReportTextArea.AddLine(temp,col.col,-1);
    }
    // With six or more rows, two blank rows are added at the end.
    if( BattleReportTextArea.m_ScrollList.Count >= 6 ){
      BattleReportTextArea.AddSpace(-1);
      BattleReportTextArea.AddSpace(-1);
    }
    BattleReportTextArea.m_ScrollList.ScrollListTo(0);
  }

  // 勝敗結果表示
  private void SetResult( PackedSprite sprite , Report.BTL_END_RESULT result )
  {
    // Maps the result to an animation frame: WIN 0, LOSE 1, DRAW 2. Any other value falls back to
    // the WIN frame.
    int at;
    switch( result ){
      case Report.BTL_END_RESULT.WIN:	at = 0;	break;
      case Report.BTL_END_RESULT.LOSE:	at = 1;	break;
      case Report.BTL_END_RESULT.DRAW:	at = 2;	break;
      default:							at = 0;	break;
    }
    
    // The sprite is activated only to set and freeze the frame, then returned to its prior active
    // state, so the visibility chosen by SetShowMode is kept.
    bool active = sprite.gameObject.activeSelf;
    sprite.gameObject.SetActive(true);
    sprite.PlayAnim( 0 , at );
    sprite.PauseAnim();
    sprite.gameObject.SetActive(active);
  }
  
  private void InitWinLoseSprite()
  {
    Report.BTL_END_RESULT result = ReportContextScript.ResultAttackSide();
    if( AttackWinLose )
    {
      SetResult( AttackWinLose , result );
    }
    if( DefensekWinLose )
    {
      // The defender's sprite shows the inverted attacker result, so an attacker WIN makes the
      // defender show the LOSE frame.
      SetResult( DefensekWinLose , ReportContextScript.InvertResult(result) );
    }
  }
  
  private void InitPlayersInfo()
  {
    if( ReportContextScript.Current != null )
    {
      if( AttackPlayerInfo )
      {
        AttackPlayerInfo.Setup( ReportContextScript.Current.battle.attack );
      }
      if( DefensePlayerInfo )
      {
        DefensePlayerInfo.Setup( ReportContextScript.Current.battle.defense );
      }
      // Names are shown as "user(alliance)". These text fields are not null-checked, unlike the
      // info panels.
      m_AttackNameText.Text  = string.Format("{0}({1})",ReportContextScript.Current.battle.attack.user_name,ReportContextScript.Current.battle.attack.alliance_name);
      m_DefenseNameText.Text = string.Format("{0}({1})",ReportContextScript.Current.battle.defense.user_name,ReportContextScript.Current.battle.defense.alliance_name);
    }  
  }

  // 起動時
  private void Init()
  {
    // If no report is current but an ID was given, the report object is taken from the fetched
    // response.
    if( ReportContextScript.Current == null && ReportContextScript.ReportID > 0 && NetBattleDetailRequest != null)
    {
      ReportContextScript.Current = NetBattleDetailRequest.ResponseData.data.report;
    }

    InitWinLoseSprite();

    // プレイヤー情報表示更新
    InitPlayersInfo();

    if( NetBattleDetailRequest != null ) // ローカルバージョンだとnullになる。
    {
      ReportContextScript.m_Detail = NetBattleDetailRequest.ResponseData.data;
      // Stores the whole detail and its page number in the shared context.
      ReportContextScript.Page = NetBattleDetailRequest.ResponseData.data.page;

      // カードリスト更新
      if( CardControl ){
        CardControl.Setup( NetBattleDetailRequest.ResponseData , ReportContextScript.ResultAttackSide() );
      }
      
      // 結果更新
      SetResult( NetBattleDetailRequest.ResponseData );

      // The simple-log button is enabled only when the response has a non-empty battle script.
      // TapSimpleLog checks the same thing again.
      if( NetBattleDetailRequest.ResponseData.data.battle_script.Length <= 0 ){
        m_SimpleLogButton.controlIsEnabled = false;
      }else{
        m_SimpleLogButton.controlIsEnabled = true;
      }
    }
    // In BBS show mode the previous/next buttons are hidden. Otherwise each one shows only when
    // the response names a neighbouring report.
    if( m_BBSMode && m_BBSShowMode ){
      m_NextBattleButton.gameObject.SetActive(false);
      m_BeforeBattleButton.gameObject.SetActive(false);    
    }else{
      m_NextBattleButton.gameObject.SetActive( NetBattleDetailRequest.ResponseData.data.next_report != null );
      m_BeforeBattleButton.gameObject.SetActive( NetBattleDetailRequest.ResponseData.data.prev_report != null  );
    }
  }
  
  private IEnumerator WaitPrefetch()
  {
    // Polls once per frame while the prefetch is busy, then takes its result. Reset is called so
    // that CommonPrefetch.Mode no longer reads as in use.
    while ( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY )
    {
      yield return null;
    }
    NetBattleDetailRequest = CReportBattlePrefetch.s_Result;
    CommonPrefetch.Reset();
  }

  private IEnumerator CoStart()
  {
    // The screen stays black until the data is loaded and Init has run.
    FadeManager.SetBlack();

    if ( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE ){
      yield return StartCoroutine( WaitPrefetch() );
    } else {
      int report_id;
      
      // With no current report, the request is made by the context's report ID. Otherwise it uses
      // the current report's ID together with the list type and report type.
      if( ReportContextScript.Current == null ){
        if( ReportContextScript.ReportID > 0 ){
          report_id = (int)(ReportContextScript.ReportID);
          NetBattleDetailRequest.Init(report_id);
        } else {
          report_id = 0; // 今回はこっち入ることはない
          NetBattleDetailRequest.Init( report_id , ReportContextScript.ListType(m_AllianceMode) , ReportContextScript.Type );
        }
      }else{
        report_id = ReportContextScript.Current.report_id;
        NetBattleDetailRequest.Init( report_id , ReportContextScript.ListType(m_AllianceMode) , ReportContextScript.Type );
      }
      if( NetAccess )
      {
        yield return StartCoroutine( NetAccess.Access( NetBattleDetailRequest ) );
      }
    }
    // On a failed request the scene hands off to the city button, and Init never runs.
    if( NetBattleDetailRequest.IsError() ){
      ToCity();
      yield break;
    }
  
    Init();
    // Input stays locked through the 0.2 s fade-in. In tutorial mode it also stays locked for a
    // further 0.5 s. CoTutorial is started but not awaited, so input unlocks while its window is
    // still open.
    if(uiManager) 
      uiManager.LockInput();
    BGMManager.Play( BGMManager.RequestID.BGM_010);
    FadeManager.BlackIn(0.2f);
    yield return new WaitForSeconds(0.2f);
    if( ReportContextScript.m_TutorialMode )
    {
      yield return new WaitForSeconds(0.5f);
      StartCoroutine(CoTutorial());
    }
    if(uiManager) 
      uiManager.UnlockInput();
  }

  private void Start()
  {
    // Opens a new back-button frame for TapReturn. OnDestroy unregisters and pops it.
    QuitManager.PushBackDelegate();
    QuitManager.RegisterBackDelegate(TapReturn);

    m_Mode = AppGlobal.GetArenaTransition();
    if( m_Mode != AppGlobal.ArenaTransition.None )
    {
      // Arena entry swaps the normal buttons for the arena ones. The duel button is enabled by the
      // open flag for that mode.
      SetObjectsState( m_BtnsNormal , false );
      SetObjectsState( m_BtnsArena , true );
      switch( m_Mode )
      {
        default:
          // The default case also requires m_preparation_mode to be 0.
          m_DuelButton.controlIsEnabled = AppGlobal.ArenaRankOpen && AppGlobal.m_preparation_mode == 0;
          m_DuelButton.Text = MLTable.GetString(1178); // 闘技場に戻る
    
          break;
         
        case AppGlobal.ArenaTransition.Event:
          m_DuelButton.controlIsEnabled = AppGlobal.ArenaEventOpen;
          m_DuelButton.Text = MLTable.GetString(1178); // 闘技場に戻る
          break;
          
        case AppGlobal.ArenaTransition.Free:
          m_DuelButton.controlIsEnabled = AppGlobal.ArenaFreeOpen;
          m_DuelButton.Text = MLTable.GetString(1178); // 闘技場に戻る
          break;
        
        case AppGlobal.ArenaTransition.Raid:
          m_DuelButton.controlIsEnabled = AppGlobal.ArenaRaidOpen;
          m_DuelButton.Text = MLTable.GetString(1237); // レイドに戻る
          break;
          
        case AppGlobal.ArenaTransition.DebrisRaid:
          // Debris raid also requires the current report to have debris.
          m_DuelButton.controlIsEnabled = AppGlobal.ArenaDebrisRaidOpen && ReportContextScript.m_HasDebris;
          m_DuelButton.Text = MLTable.GetString(1252); // レイドに戻る
          break;    
           
        case AppGlobal.ArenaTransition.Trial:
          m_DuelButton.controlIsEnabled = AppGlobal.ArenaTrialOpen;
          m_DuelButton.Text = MLTable.GetString(1244); // お試しに戻る
          break;
      }
    }
    else
    {
      SetObjectsState( m_BtnsNormal , true );
      SetObjectsState( m_BtnsArena , false );
    }
    
    StartCoroutine(CoStart());
  }

  private IEnumerator CoRestart()
  {
    // Reloads the details for ReportContextScript.Current without a fade. It uses ID 0 when no
    // report is current, then runs Init again on the same scene.
    int report_id;
    
    if( ReportContextScript.Current == null ){
      report_id = 0;
    }else{
      report_id = ReportContextScript.Current.report_id;
    }
    
    if( NetAccess ) 
    {
      NetBattleDetailRequest.Init( report_id ,  ReportContextScript.ListType(m_AllianceMode) , ReportContextScript.Type );
      yield return StartCoroutine( NetAccess.Access( NetBattleDetailRequest ) );
    }
    if( NetBattleDetailRequest.IsError() ){
      ToCity();
      yield break;
    }
    Init();
  }
  private void Restart()
  {
    StartCoroutine(CoRestart());
  }

  private void TapMenu()
  {
    // Ignored while a window from an earlier tap is still open.
    if( OuterUI != null ) return;
  
    UICommon common = gameObject.GetComponent<UICommon>();
    if( common )
    {
      common.SendMessage("PushOtherButton");
      if( ReportContextScript.m_TutorialMode )
      {
        common.SetTutorialArrow(10);
      }
    }

    // Caches whatever GenericWindow exists after PushOtherButton so that CloseWindow can destroy
    // it.
    GenericWindow outerWindow = FindObjectOfType(typeof(GenericWindow)) as GenericWindow;
    OuterUI = outerWindow ? outerWindow.gameObject : null;
    if( OuterUI == null) {
      return;
    }
  }

  /// <summary>
  /// Optionally asks the network prefetcher to start on the next scene, locks input, fades to
  /// black, and loads the scene once the fade time has passed.
  /// </summary>
  private IEnumerator WaitFadeOut( string next_scene, bool doPrefetch = true ) {
    if( doPrefetch ){
      CNetworkPrefetch.instance.Prefetch( next_scene );
    }
    if(uiManager){
      uiManager.LockInput();
    }
    float fadetime = 0.2f;
    if( next_scene == "ReportBattle" ){
      fadetime = ReportFadeTime;
    }
    FadeManager.BlackOut(fadetime);
    yield return new WaitForSeconds(fadetime);
    SceneTransitionScript.LoadLevel( next_scene );
  }

  private void TapReturn()
  {
    // From the BBS, returning goes back to the BBS, with s_RetAdd true only in show mode.
    // Otherwise the context is restored and the Report list scene is loaded.
    if( m_BBSMode ){
      if( m_BBSShowMode ){
        AllianceBBSContextScript.s_RetAdd = true;
      }else{
        AllianceBBSContextScript.s_RetAdd = false;
      }
      BackToBBS();
    
    }else{
      ReportContextScript.SetAllianceMode( m_AllianceMode );
      ReportContextScript.SetDestroyFlg(false);
      AppGlobal.SetArenaTransition(m_Mode);
      StartCoroutine(WaitFadeOut("Report"));
    }
  }

  private void TapReport()
  {
    // Clearing the BBS flag makes TapReturn always take the Report-list path.
    m_BBSMode = false;
    TapReturn();
  }
  private void TapSimpleLog()
  {
    // Guard for a tap on a button that was disabled in Init.
    if( NetBattleDetailRequest.ResponseData.data.battle_script.Length <= 0 ){
      return;
    }
    SimpleLogPlayer.Play( NetBattleDetailRequest.ResponseData.data );
  }

  private void TapBattleScene()
  {
    // Re-marks the BBS transition so the BBS origin is passed on to the AnimationLog scene.
    if( m_BBSMode ){
      AllianceBBSContextScript.SetTansitionAddReport();
    }

    ReportContextScript.SetAllianceMode( m_AllianceMode );
    ReportContextScript.SetDestroyFlg(false);
    AppGlobal.SetArenaTransition(m_Mode);
    // The animation log is loaded without a prefetch.
    StartCoroutine(WaitFadeOut("AnimationLog",false));
  }

  private void TapDuel()
  {
    AppGlobal.SetArenaTransition(m_Mode);
    string scene;
    // Raid, Trial and DebrisRaid have their own list scenes. Every other mode goes to DuelList.
    switch( m_Mode )
    {
      case AppGlobal.ArenaTransition.Raid:
        scene = "RaidList";
        break;
      case AppGlobal.ArenaTransition.Trial:
        scene = "TrialList";
        break;
      case AppGlobal.ArenaTransition.DebrisRaid:
        scene = "DebrisRaidList";
        break;
      default:
        scene = "DuelList";
        break;
    }
    StartCoroutine(WaitFadeOut(scene));
  }

  private void ToggleBattleInfos( bool show )
  {
    // true selects unit info (player panels) and false selects card info (win/lose sprites).
    SetShowMode( (show ? ReportNS.SHOWMODE.UNITINFO : ReportNS.SHOWMODE.CARDINFO) );
  }
  
  private void SetBattleInfoBack()
  {
    m_bBattleInfoBack = true;
    // Pushes a back frame so the hardware back key leaves unit info before it can leave the scene.
    QuitManager.PushBackDelegate();
    QuitManager.RegisterBackDelegate(OnBackButton);
  }
  
  private void ClearBattleInfoBack()
  {
    if( m_bBattleInfoBack )
    {
      m_bBattleInfoBack = false;
      QuitManager.UnregisterBackDelegate(OnBackButton);
      QuitManager.PopBackDelegate();
    }
  }
  
  private void OnBackButton()
  {
    // Flips the toggle first so that TapBattleInfo reads OFF and switches back to card info.
    BattleInfoButton.ToggleState();
    TapBattleInfo();
  }
  
  private void SetShowMode( ReportNS.SHOWMODE mode )
  {
    // The card list and the two panel sets switch together: card info shows the win/lose sprites,
    // and unit info shows the player panels and hooks the back key.
    CardControl.SetShowMode(mode);
    if( mode == ReportNS.SHOWMODE.CARDINFO )
    {
      ClearBattleInfoBack();
      BattleInfoButton.SetToggleState( "OFF" );
      AttackPlayerInfo.gameObject.SetActive(false);
      DefensePlayerInfo.gameObject.SetActive(false);
      AttackWinLose.gameObject.SetActive(true);
      DefensekWinLose.gameObject.SetActive(true);
    }
    else if( mode == ReportNS.SHOWMODE.UNITINFO )
    {
      SetBattleInfoBack();
      BattleInfoButton.SetToggleState( "ON" );
      AttackPlayerInfo.gameObject.SetActive(true);
      DefensePlayerInfo.gameObject.SetActive(true);
      AttackWinLose.gameObject.SetActive(false);
      DefensekWinLose.gameObject.SetActive(false);
    }
  }
  
  private void TapBattleInfo()
  {
    // Reads the toggle state after the button has changed it.
    if( BattleInfoButton.StateNum == BattleInfoButton.GetStateIndex("ON") )
      ToggleBattleInfos(true);
    else
      ToggleBattleInfos(false);    
  }

  private void TapBeforeBattle()
  {
    // ToOtherReport ignores a null neighbour, so a missing previous or next report does nothing.
    ToOtherReport(NetBattleDetailRequest.ResponseData.data.prev_report);
  }
  private void TapNextBattle()
  {
    ToOtherReport(NetBattleDetailRequest.ResponseData.data.next_report);
  }

  private void TapAttackPlayer()
  {
    ToPlayer(ReportContextScript.Current.battle.attack);
  }
  
  private void TapAttackAlliance()
  {
    ToAlliance(ReportContextScript.Current.battle.attack);
  }
  
  private void TapAttackLocation()
  {
    ToLocation(ReportContextScript.Current.battle.attack);
  }
  
  private void TapDefensePlayer()
  {
    ToPlayer(ReportContextScript.Current.battle.defense);
  }
  
  private void TapDefenseAlliance()
  {
    ToAlliance(ReportContextScript.Current.battle.defense);
  }
  
  private void TapDefenseLocation()
  {
    ToLocation(ReportContextScript.Current.battle.defense);
  }

  
  private void ToPlayer( SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player )
  {
    // A non-positive user ID means there is no profile to open.
    if( player.user_id <= 0 ) return;
    
    AppGlobal.SetUserIDForProfile(player.user_id);
    
    // プロフィールシーンへ
    StartCoroutine(WaitFadeOut("ProfileTop"));
  }

  private void ToAlliance( SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player )
  {
    if( player.alliance_id <= 0 ) return;
    
    // "Report" is passed with the alliance ID.
    AppGlobal.SetAllianceID( player.alliance_id , "Report" );
    
    // アライアンスシーンへ
    StartCoroutine(WaitFadeOut("AllianceBoot"));
  }

  void ToLocation( SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player )
  {
    UICommon common = gameObject.GetComponent<UICommon>();
    if( common )
    {
      // Converts the player's lx/ly to a map field ID stored in AppGlobal, then triggers the map
      // button. Without a UICommon nothing happens and input stays unlocked.
      int fieldID = ServerUtility.GetMapFieldId( player.lx , player.ly );
      
      AppGlobal.fieldJumpID = fieldID;
      if(uiManager)
        uiManager.LockInput();
      
      common.SendMessage("PushMapButton");
    } 


  }
  
  // レポート切り替え
  private void ToOtherReport( SIM_ReportList.SIM_Report rep )
  {
    if( rep == null ) return;
    // Making the neighbour current is what makes CoRestart request its ID.
    ReportContextScript.Current = rep;

    Restart();
  }

  private void ToCity()
  {
    // Does nothing if the object has no UICommon.
    UICommon common = gameObject.GetComponent<UICommon>();
    if( common ){
      common.SendMessage("PushCityButton");
    }
  }
  
  private void CloseWindow()
  {
    if( OuterUI ){
      Destroy(OuterUI);
      OuterUI = null;
    }
  }
  
  /// <summary>
  /// Set by the OK, cancel and close buttons of the tutorial window, and by the back key, to end
  /// CoTutorial's wait.
  /// </summary>
  private bool m_bTapWindow = false;
  private void TapTutorialWindow()
  {
    m_bTapWindow = true;
  }
  private IEnumerator CoTutorial()
  {
    m_bTapWindow = false;
    // Builds the tutorial window by hand. All three of its buttons are routed to
    // TapTutorialWindow, and its own close button is turned off.
    GameObject genericWindow = Instantiate( ResourceManager.Load("Window/GenericWindow") ) as GameObject;
    SceneManager.AppendSceneRoot(genericWindow);
    QuitManager.PushBackDelegate();
    QuitManager.RegisterBackDelegate (TapTutorialWindow);
    Vector3 pos = Vector3.zero;
    pos.z = -2;
    genericWindow.transform.position = pos;

    GenericWindow gwnd = genericWindow.GetComponent<GenericWindow>();
    gwnd.m_WindowSize = new Vector2(640, 320);
    gwnd.m_IsBgPlate = true;
    gwnd.m_Text = MLTable.GetString(318);  
    gwnd.m_OkButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
    gwnd.m_OkButton.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";
    gwnd.m_CancelButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
    gwnd.m_CancelButton.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";
    gwnd.m_CloseButtonObject.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
    gwnd.m_CloseButtonObject.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";
    gwnd.m_IsCloseButton = false;

    // Waits one frame at a time until any of the routes sets the flag.
    while( m_bTapWindow == false )
    {
      yield return null;
    }
    // The back frame is popped before the window is destroyed, and the menu arrow appears 0.25 s
    // later.
    QuitManager.UnregisterBackDelegate (TapTutorialWindow);
    QuitManager.PopBackDelegate();
    Destroy(genericWindow);
    genericWindow = null;
    yield return new WaitForSeconds(0.25f);
    m_MenuBtn.SetTutorialArrow();
  }
  private void TapLogAdd()
  {
    // Tells the BBS that a report is to be added, then returns to it.
    AllianceBBSContextScript.s_RetAdd = true;
    BackToBBS();
  }

  private void BackToBBS()
  {
    ReportContextScript.SetAllianceMode( m_AllianceMode );
    ReportContextScript.SetDestroyFlg(false);
    AllianceBBSContextScript.SetTansitionAddReport();
    string scene;
    // Returns to the BBS screen the user came from. Any unlisted origin goes to AllianceBBS_New.
    switch( AllianceBBSContextScript.s_From ){
      default:
      case AllianceBBSContextScript.Transition.New:		scene = "AllianceBBS_New";		break;
      case AllianceBBSContextScript.Transition.Writing:	scene = "AllianceBBS_Writing";	break;
      case AllianceBBSContextScript.Transition.Content:	scene = "AllianceBBS_Content";	break;
    }
    StartCoroutine(WaitFadeOut(scene));
  }
}
