/*
 * Plays a battle report back as an animation and handles the navigation buttons around it. Start
 * reads the arena mode to choose which button set to show and which back-key handler to register,
 * then runs CoStart. CoStart fetches the report detail if the shared context has none, parses it
 * into the components' script, sizes units from the largest hc_before, and starts the director
 * once the properties setup has finished. Replay and previous/next report run through coroutines
 * guarded by m_bStarting, so only one start runs at a time. The detail, the current report and the
 * alliance mode live in ReportContextScript statics, which the Tap methods set before fading out
 * to another scene.
 */
using AnimLog;
using AnimLog.Order;
using AnimLog.Script;
using AnimLog.Script.Argument;
using AnimLog.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogApplicationScript : MonoBehaviour
{
    /// <summary>
    /// Replaced by the prefetch result in WaitPrefetch, otherwise initialised and sent by
    /// CoAccessDetail.
    /// </summary>
    protected ReportNS.CNetBattleDetailRequest m_NetBattleDetailRequest = new ReportNS.CNetBattleDetailRequest();

    // Serialize Field
    public int m_MaxUnitNum = 20;

    /// <summary>
    /// Set in Start; any value other than None counts as arena mode.
    /// </summary>
    protected AppGlobal.ArenaTransition m_Mode;
    
    /// <summary>
    /// TapMenu returns early while this is non-null.
    /// </summary>
    protected GameObject m_OuterUI;

    public UIManager m_UIManager;

    public AnimLogComponentsScript m_Components;

    public ReportBattleLogPlayerScript SimpleLogPlayer;
    public UIStateToggleBtn BattleInfoButton;

    public ReportBattlePlayerInfoScript AttackPlayerInfo;
    public ReportBattlePlayerInfoScript DefensePlayerInfo;

	public ShopNetAccessScript m_NetAccess;    
    
    public UIButton m_NextBattleButton;
    public UIButton m_BeforeBattleButton;
    public CommonButton m_BtnLogNormal;
    public CommonButton m_BtnLogArena;	
    public GameObject[] m_BtnsNormal;
    public GameObject[] m_BtnsArena;

    public UIButton m_DuelButton;
    /// <summary>
    /// Copied from the context in Awake before the context flag is reset to false, and written back
    /// before leaving the scene or prefetching.
    /// </summary>
    private bool m_AllianceMode;
    /// <summary>
    /// When this and m_BBSShowMode are both true, the previous/next buttons stay hidden; TapReturn
    /// re-flags the BBS transition.
    /// </summary>
    private bool m_BBSMode = false;
    private bool m_BBSShowMode = false;
    
    /// <summary>
    /// Kept so OnDestroy unregisters the same delegate instance that Start registered.
    /// </summary>
    private System.Action m_BackDlgt = null;

    /// <summary>
    /// True while CoMngRestart or CoMngOtherStart runs; Restart, OtherStart and TapSimpleLog ignore
    /// taps during that time.
    /// </summary>
    private bool m_bStarting = false;

    /// <summary>
    /// Swaps the normal and arena button sets by switching every object in the array.
    /// </summary>
    private void SetObjectsState(GameObject[] objects, bool state)
    {
        foreach (GameObject obj in objects)
        {
            obj.SetActive(state);
        }
    }

    /// <summary>
    /// Copies the alliance mode locally, then clears it in the shared context, so other code sees
    /// false until the scene is left. SetDestroyFlg(false) is set only on the exits through
    /// TapReturn or ToReportScene.
    /// </summary>
    private void Awake()
    {
        m_BBSMode = AllianceBBSContextScript.RecvTansitionAddReport();
        m_BBSShowMode = AllianceBBSContextScript.s_ShowMode;

        m_AllianceMode = ReportContextScript.GetAllianceMode();

        ReportContextScript.SetAllianceMode(false);
        ReportContextScript.SetDestroyFlg(true);
        
        ToggleBattleInfos(false);
    }

    private void OnDestroy()
    {
        // Unregisters the same handler that Start registered, so the back key no longer calls into
        // a destroyed object.
        if( m_BackDlgt != null ) {
            QuitManager.UnregisterBackDelegate(m_BackDlgt);
            m_BackDlgt = null;
        }
        ReportContextScript.OnSceneChange();
    }

    /// <summary>
    /// Scans the twelve fixed slots, attackers a0–a5 and defenders d0–d5, skipping slots that are
    /// null or have id 0. Returns the largest hc_before, or 0 when no slot qualifies; the result is
    /// never below 0 because max starts there.
    /// </summary>
    private int MaximumHC(SIM_ReportBattleDetail detail)
    {
        int max = 0;
        
        if (detail.mons_a0 != null && detail.mons_a0.id != 0)
        {
            max = System.Math.Max(detail.mons_a0.hc_before, max);
        }
        if (detail.mons_a1 != null && detail.mons_a1.id != 0)
        {
            max = System.Math.Max(detail.mons_a1.hc_before, max);
        }
        if (detail.mons_a2 != null && detail.mons_a2.id != 0)
        {
            max = System.Math.Max(detail.mons_a2.hc_before, max);
        }
        if (detail.mons_a3 != null && detail.mons_a3.id != 0)
        {
            max = System.Math.Max(detail.mons_a3.hc_before, max);
        }
        if (detail.mons_a4 != null && detail.mons_a4.id != 0)
        {
            max = System.Math.Max(detail.mons_a4.hc_before, max);
        }
        if (detail.mons_a5 != null && detail.mons_a5.id != 0)
        {
            max = System.Math.Max(detail.mons_a5.hc_before, max);
        }
        if (detail.mons_d0 != null && detail.mons_d0.id != 0)
        {
            max = System.Math.Max(detail.mons_d0.hc_before, max);
        }
        if (detail.mons_d1 != null && detail.mons_d1.id != 0)
        {
            max = System.Math.Max(detail.mons_d1.hc_before, max);
        }
        if (detail.mons_d2 != null && detail.mons_d2.id != 0)
        {
            max = System.Math.Max(detail.mons_d2.hc_before, max);
        }
        if (detail.mons_d3 != null && detail.mons_d3.id != 0)
        {
            max = System.Math.Max(detail.mons_d3.hc_before, max);
        }
        if (detail.mons_d4 != null && detail.mons_d4.id != 0)
        {
            max = System.Math.Max(detail.mons_d4.hc_before, max);
        }
        if (detail.mons_d5 != null && detail.mons_d5.id != 0)
        {
            max = System.Math.Max(detail.mons_d5.hc_before, max);
        }

        return max;
    }

    /// <summary>
    /// Hides the info panels, then fills them from the current report's attacker and defender; the
    /// filling is skipped when there is no current report.
    /// </summary>
    private void InitPlayersInfo()
    {
        ToggleBattleInfos(false);
        if (ReportContextScript.Current != null)
        {
            if (AttackPlayerInfo)
            {
                AttackPlayerInfo.Setup(ReportContextScript.Current.battle.attack);
            }
            if (DefensePlayerInfo)
            {
                DefensePlayerInfo.Setup(ReportContextScript.Current.battle.defense);
            }
        }
    }

    private System.Collections.IEnumerator CoStart()
    {
        FadeManager.SetBlack();

        // Clears the previous playback before a new script is parsed into it; replays and report
        // switches also pass through here.
        m_Components.Clear();

        InitPlayersInfo();
        
        // Properties setup runs alongside the detail fetch and parsing, and is awaited just before
        // the director plays.
        Coroutine PropertySetup = StartCoroutine(m_Components.m_Properties.Setup());
        
        // A cached detail is reused, so a replay does not hit the network.
        if (ReportContextScript.m_Detail == null)
        {
            yield return StartCoroutine(CoAccessDetail());
        }

        IndicatorView.Start();
        if (m_UIManager) { m_UIManager.LockInput(); }
        // Otherwise each arrow is shown only when a neighbouring report exists.
        if( m_BBSMode && m_BBSShowMode)
        {
            m_NextBattleButton.gameObject.SetActive(false);
            m_BeforeBattleButton.gameObject.SetActive(false);
        }
        else
        {
            m_NextBattleButton.gameObject.SetActive(ReportContextScript.m_Detail.next_report != null);
            m_BeforeBattleButton.gameObject.SetActive(ReportContextScript.m_Detail.prev_report != null);
        }

        Parser parser = new Parser();
        bool parse_result = parser.Parse(ReportContextScript.m_Detail, m_Components.m_Script);
        parser = null;
        // On a failed parse, input is unlocked and the coroutine ends before the stage is
        // initialised or playback starts.
        if (parse_result == false)
        {
            // エラー処理
            if (m_UIManager) { m_UIManager.UnlockInput(); }
            yield break;
        }
        if (ReportContextScript.Current != null && ReportContextScript.Current.battle != null)
        {
            m_Components.m_TextLocation.Text = ReportContextScript.Current.battle.defense.field_name;
            m_Components.m_TextAttack.Text = string.Format("{0}({1})", ReportContextScript.Current.battle.attack.user_name, ReportContextScript.Current.battle.attack.alliance_name);
            m_Components.m_TextDefense.Text = string.Format("{0}({1})", ReportContextScript.Current.battle.defense.user_name, ReportContextScript.Current.battle.defense.alliance_name);
        }
        else
        {
            m_Components.m_TextLocation.m_Text = string.Empty;
            m_Components.m_TextAttack.m_Text = string.Empty;
            m_Components.m_TextDefense.m_Text = string.Empty;
        }
        m_Components.m_TextActor.Text = string.Empty;
        m_Components.m_TextTurn.Text = "START UP";

        // A non-positive m_MaxUnitNum gives 0 instead of dividing by zero, which the Max below
        // turns into 10.
        int unitCount = ((m_MaxUnitNum <= 0) ? 0 : (MaximumHC(ReportContextScript.m_Detail) / m_MaxUnitNum));
        m_Components.m_UnitCount = System.Math.Max(10, unitCount);
        m_Components.m_Stage.Init(ReportContextScript.m_Detail, m_Components.m_UnitCount);

        // Fades in for 0.2 s and waits the same time before pushing the telop.
        FadeManager.BlackIn(0.2f);
        yield return new WaitForSeconds(0.2f);
        // The telop is cleared after it is pushed, so a replay does not show it again.
        if (ReportContextScript.m_Telop != null)
        {
            InformationBarGlobalScript.pushTelop(ReportContextScript.m_Telop);
            ReportContextScript.m_Telop = null;
        }

        yield return PropertySetup;   // セットアップ完了を待つ
        BGMManager.Play(BGMManager.RequestID.BGM_012);
        m_Components.m_Director.Play();

        if (m_UIManager) { m_UIManager.UnlockInput(); }
        IndicatorView.Stop();

        yield break;
    }

    /// <summary>
    /// Any transition other than None means the scene was entered from an arena.
    /// </summary>
    private bool IsArenaMode()
    {
        if( m_Mode != AppGlobal.ArenaTransition.None )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the simple-log button of the visible set is changed, the arena one in arena mode and
    /// the normal one otherwise.
    /// </summary>
    private void SetSimpleLogBtnStatus(bool status)
    {
        if( IsArenaMode() ) {
            m_BtnLogArena.controlIsEnabled = status;
        }
        else {
            m_BtnLogNormal.controlIsEnabled = status;
        }
    }

    /// <summary>
    /// Fades out, then runs a full CoStart that reuses the cached detail.
    /// </summary>
    private System.Collections.IEnumerator CoRestart()
    {
        FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);

        yield return StartCoroutine(CoStart());
    }

    private System.Collections.IEnumerator CoMngRestart()
    {
        // Blocks re-entry and the simple-log button until the restart finishes.
        m_bStarting = true;
        SetSimpleLogBtnStatus(false);
        yield return StartCoroutine(CoRestart());
        m_bStarting = false;
        SetSimpleLogBtnStatus(true);
    }

    private void Restart()
    {
        if( m_bStarting == true ) {
            return;
        }
        StartCoroutine(CoMngRestart());
    }

    /// <summary>
    /// Polls once per frame until the prefetch is no longer busy, adopts its result as the request,
    /// and resets the prefetch.
    /// </summary>
    private System.Collections.IEnumerator WaitPrefetch()
    {
        while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
        {
            yield return null;
        }
        m_NetBattleDetailRequest = CReportBattlePrefetch.s_Result;
        CommonPrefetch.Reset();
    }

    private System.Collections.IEnumerator CoAccessDetail()
    {
        // Uses report id 0 when there is no current report.
        int report_id = ((ReportContextScript.Current != null) ? ReportContextScript.Current.report_id : 0);

        // A pending or finished prefetch takes priority over sending a new request.
        if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE)
        {
            yield return StartCoroutine(WaitPrefetch());
        }
        else if (m_NetAccess)
        {
            m_NetAccess.m_DumyAccess = false;
            m_NetBattleDetailRequest.Init(
                    report_id,
                    ReportContextScript.ListType(m_AllianceMode),
                    ReportContextScript.Type
                );
            yield return StartCoroutine(m_NetAccess.Access(m_NetBattleDetailRequest));
        }
        // On an error, the scene returns to the report list through TapReturn.
        if (m_NetBattleDetailRequest.IsError())
        {
            TapReturn();
            yield break;
        }
        // The page and the detail are stored in the shared context, where CoStart and the
        // previous/next handlers read them.
        ReportContextScript.Page = m_NetBattleDetailRequest.ResponseData.data.page;
        ReportContextScript.m_Detail = m_NetBattleDetailRequest.ResponseData.data;
    }

    private System.Collections.IEnumerator CoOtherStart()
    {
        // Restores the alliance mode only for the prefetch call, then clears it again.
        ReportContextScript.SetAllianceMode( m_AllianceMode );
        CNetworkPrefetch.instance.Prefetch("AnimationLog");
        ReportContextScript.SetAllianceMode( false );

        FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);
        AppGlobal.UnloadUnusedAssets();

        // Called unconditionally, because m_Detail still holds the previous report, so CoStart's
        // null check would not fetch the new one.
        yield return StartCoroutine(CoAccessDetail());

        yield return StartCoroutine(CoStart());
    }

    private System.Collections.IEnumerator CoMngOtherStart()
    {
        m_bStarting = true;
        SetSimpleLogBtnStatus(false);
        yield return StartCoroutine(CoOtherStart());
        m_bStarting = false;
        SetSimpleLogBtnStatus(true);
    }

    private void OtherStart(SIM_ReportList.SIM_Report rep)
    {
        // A null neighbour means there is no previous or next report.
        if (rep == null)
        {
            return;
        }
        if( m_bStarting == true ) {
            return;
        }
        // Set before the coroutine, so CoAccessDetail reads this report's id.
        ReportContextScript.Current = rep;
        StartCoroutine(CoMngOtherStart());
    }

    private void Start()
    {
        AppGlobal.UnloadUnusedAssets();

        m_Mode = AppGlobal.GetArenaTransition();
        // In arena mode, the duel button's enabled state depends on the matching arena being open;
        // Raid is also the default case.
        if ( m_Mode != AppGlobal.ArenaTransition.None )
        {
            SetObjectsState(m_BtnsNormal, false);
            SetObjectsState(m_BtnsArena, true);

            switch (m_Mode)
            {
                case AppGlobal.ArenaTransition.Raid:
                default:
                    m_DuelButton.controlIsEnabled = AppGlobal.ArenaRaidOpen;
                    m_DuelButton.Text = MLTable.GetString(1237);
                    break;
                case AppGlobal.ArenaTransition.DebrisRaid:
                    m_DuelButton.controlIsEnabled = AppGlobal.ArenaDebrisRaidOpen && ReportContextScript.m_HasDebris;
                    m_DuelButton.Text = MLTable.GetString(1252);
                    break;
                case AppGlobal.ArenaTransition.Trial:
                    m_DuelButton.controlIsEnabled = AppGlobal.ArenaTrialOpen;
                    m_DuelButton.Text = MLTable.GetString(1244);
                    break;
                case AppGlobal.ArenaTransition.Rank:
                    // Rank additionally requires m_preparation_mode to be 0.
                    m_DuelButton.controlIsEnabled = AppGlobal.ArenaRankOpen && AppGlobal.m_preparation_mode == 0;
                    m_DuelButton.Text = MLTable.GetString(1178);
                    break;
                case AppGlobal.ArenaTransition.Event:
                    m_DuelButton.controlIsEnabled = AppGlobal.ArenaEventOpen;
                    m_DuelButton.Text = MLTable.GetString(1178);
                    break;
                case AppGlobal.ArenaTransition.Free:
                    m_DuelButton.controlIsEnabled = AppGlobal.ArenaFreeOpen;
                    m_DuelButton.Text = MLTable.GetString(1178);
                    break;
            }

            // In arena mode the back key goes to the battle report scene through TapReport;
            // otherwise it goes through TapReturn.
            m_BackDlgt = TapReport;
            QuitManager.RegisterBackDelegate( m_BackDlgt );
        }
        else
        {
            SetObjectsState(m_BtnsNormal, true);
            SetObjectsState(m_BtnsArena, false);

            m_BackDlgt = TapReturn;
            QuitManager.RegisterBackDelegate( m_BackDlgt );
        }

        StartCoroutine(CoStart());
    }

    /// <summary>
    /// Forwards the tap to UICommon and records the window found.
    /// </summary>
    private void TapMenu()
    {
		if ( m_OuterUI != null )
		{
			return;
		}

        UICommon common = GetComponent<UICommon>();
        if (common)
        {
            common.SendMessage("PushOtherButton");
        }

		m_OuterUI = FindObjectOfType( typeof(GenericWindow) ) as GameObject;
		if ( m_OuterUI == null )
		{
			return;
		}
    }
    
    /// <summary>
    /// Prefetches for the next scene, locks input, fades out for 0.2 s, then loads the scene.
    /// </summary>
    private System.Collections.IEnumerator WaitFadeOut(string next_scene)
    {
        CNetworkPrefetch.instance.Prefetch( next_scene );
        if (m_UIManager) { m_UIManager.LockInput(); }
        FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);
        SceneTransitionScript.LoadLevel( next_scene );
    }

    private void TapReturn()
    {
        // When opened from the alliance board, it clears the current report if the board came from
        // Content, then flags the BBS transition.
        if(m_BBSMode == true)
        {
            if(AllianceBBSContextScript.s_From == AllianceBBSContextScript.Transition.Content)
            {
                ReportContextScript.Current = null;
            }
            AllianceBBSContextScript.SetTansitionAddReport();
        }
        // Restores the alliance mode that Awake cleared and sets the destroy flag to false before
        // leaving.
        ReportContextScript.SetAllianceMode(m_AllianceMode);
        ReportContextScript.SetDestroyFlg(false);
        StartCoroutine(WaitFadeOut("ReportBattle"));
    }

    private void TapReplay()
    {
        Restart();
    }

    private void TapSimpleLog()
    {
        if (m_bStarting == true) {
            return;
        }
        // Ignored while a start or restart is running.
        SimpleLogPlayer.Play(ReportContextScript.m_Detail);
    }

    private void TapBeforeBattle()
    {
        // Does nothing when there is no previous report.
        OtherStart(ReportContextScript.m_Detail.prev_report);
    }

    private void TapNextBattle()
    {
        OtherStart(ReportContextScript.m_Detail.next_report);
    }

    private void TapDuel()
    {
        // Stores the mode for the list scene; Medal and every unmatched mode open DuelList.
        AppGlobal.SetArenaTransition( m_Mode );

        string sceneName;

        switch( m_Mode )
        {
            case AppGlobal.ArenaTransition.Medal: sceneName = "DuelList"; break;
            case AppGlobal.ArenaTransition.Raid: sceneName = "RaidList"; break;
            case AppGlobal.ArenaTransition.Trial: sceneName = "TrialList"; break;
            case AppGlobal.ArenaTransition.DebrisRaid: sceneName = "DebrisRaidList"; break;
            case AppGlobal.ArenaTransition.Rank:
            case AppGlobal.ArenaTransition.Event:
            case AppGlobal.ArenaTransition.Free:
            default: sceneName = "DuelList"; break;
        }

        StartCoroutine(WaitFadeOut( sceneName ));
    }

    /// <summary>
    /// Restores the shared alliance mode, destroy flag and arena mode before leaving, like
    /// TapReturn.
    /// </summary>
    private void ToReportScene( string sceneName )
    {
        ReportContextScript.SetAllianceMode(m_AllianceMode);
        ReportContextScript.SetDestroyFlg(false);
        AppGlobal.SetArenaTransition(m_Mode);
        StartCoroutine(WaitFadeOut( sceneName ));
    }

    private void TapReport()
    {
        ToReportScene("ReportBattle");
    }

    private void TapReportList()
    {
        ToReportScene("Report");
    }

    private void ToggleBattleInfos(bool show)
    {
        SetShowMode( show ? ReportNS.SHOWMODE.UNITINFO : ReportNS.SHOWMODE.NONE );
    }

    /// <summary>
    /// Modes other than NONE and UNITINFO leave the panels unchanged.
    /// </summary>
    private void SetShowMode( ReportNS.SHOWMODE mode )
    {
        if( mode == ReportNS.SHOWMODE.NONE )
        {
            BattleInfoButton.SetToggleState( "OFF" );
            AttackPlayerInfo.gameObject.SetActive( false );
            DefensePlayerInfo.gameObject.SetActive( false );
        }
        else if( mode == ReportNS.SHOWMODE.UNITINFO )
        {
            BattleInfoButton.SetToggleState( "ON" );
            AttackPlayerInfo.gameObject.SetActive( true );
            DefensePlayerInfo.gameObject.SetActive( true );
        }
    }

    /// <summary>
    /// Reads the toggle's state after the tap and shows the panels only when it is "ON".
    /// </summary>
    private void TapBattleInfo()
    {
        if( BattleInfoButton.StateNum == BattleInfoButton.GetStateIndex( "ON" ) )
        {
            ToggleBattleInfos( true );
        }
        else
        {
            ToggleBattleInfos( false );
        }
    }

    private void TapAttackPlayer()
    {
        // These handlers read ReportContextScript.Current without a null check.
        ToPlayer( ReportContextScript.Current.battle.attack );
    }

    private void TapAttackAlliance()
    {
        ToAlliance( ReportContextScript.Current.battle.attack );
    }

    private void TapAttackLocation()
    {
        ToLocation( ReportContextScript.Current.battle.attack );
    }

    private void TapDefensePlayer()
    {
        ToPlayer( ReportContextScript.Current.battle.defense );
    }

    private void TapDefenseAlliance()
    {
        ToAlliance( ReportContextScript.Current.battle.defense );
    }

    private void TapDefenseLocation()
    {
        ToLocation( ReportContextScript.Current.battle.defense );
    }

    private void ToPlayer( SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player )
    {
        // A user id of 0 or below is ignored.
        if( player.user_id <= 0 )
        {
            return;
        }
        AppGlobal.SetUserIDForProfile(player.user_id);
        StartCoroutine(WaitFadeOut( "ProfileTop" ));
    }

    private void ToAlliance( SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player )
    {
        // An alliance id of 0 or below is ignored.
        if( player.alliance_id <= 0 )
        {
            return;
        }
        AppGlobal.SetAllianceID(player.alliance_id,"Report");
        StartCoroutine(WaitFadeOut( "AllianceBoot" ));
    }

    /// <summary>
    /// Converts lx and ly into a field id for the map jump, locks input and asks UICommon to open
    /// the map; nothing happens when UICommon is absent.
    /// </summary>
    private void ToLocation( SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player )
    {
        UICommon common = GetComponent<UICommon>();
        if (common)
        {
            int fieldID = ServerUtility.GetMapFieldId( player.lx, player.ly );

			AppGlobal.fieldJumpID = fieldID;
            if (m_UIManager) { m_UIManager.LockInput(); }

            common.SendMessage("PushMapButton");
        }
    }
}
