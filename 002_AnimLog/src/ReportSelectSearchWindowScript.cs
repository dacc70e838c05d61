/*
 * Dialog that shows a report's attacking and defending player, alliance and location, and records
 * which of four targets the user picks. SetInitData copies the texts from the report and chooses
 * the heading by mode. SelectStatus starts as NONE in Awake, and the first tap fixes it.
 */
using System.Text;
using UnityEngine;






	[AddComponentMenu("")]
	public class ReportSelectSearchWindowScript : PoleGenericWindowScript
	{
	    public enum SELECT_STATUS{
	        NONE = 0,
	        ATTACK_PLAYER,
	        ATTACK_LOCATION,
	        DEFENSE_PLAYER,
	        DEFENSE_LOCATION,
	    }
	    /// <summary>
	    /// The caller reads this through SelectStatus; it stays NONE until a selection tap.
	    /// </summary>
	    protected SELECT_STATUS m_SelectStatus;
	    public SELECT_STATUS SelectStatus{
	        get{ return m_SelectStatus; }
	    }

	    public SimpleSpriteSystemFont m_AttackPlayerName;
	    public SimpleSpriteSystemFont m_AttackAllianceName;
	    public SimpleSpriteSystemFont m_AttackLocation;
	    public SimpleSpriteSystemFont m_DefensePlayerName;
	    public SimpleSpriteSystemFont m_DefenseAllianceName;
	    public SimpleSpriteSystemFont m_DefenseLocation;
	    public SpriteText m_Text;

	    private SIM_ReportList.SIM_Report m_SimReport;
	   
		public override void Awake()
		{
	        // Reset before base.Awake so the dialog starts with no selection.
	        m_SelectStatus = SELECT_STATUS.NONE;
			base.Awake();
		}
	    public void SetInitData( SIM_ReportList.SIM_Report data, ReportNS.CNetUserListRequest.MODE mode )
	    {
	        m_SimReport = data;
	        
	        // 情報を反映
	        SIM_ReportList.SIM_Report.SIM_Battle battle = m_SimReport.battle;
	        m_AttackPlayerName.m_Text = battle.attack.user_name;
	        m_AttackPlayerName.SetText();

	        m_AttackAllianceName.m_Text = battle.attack.alliance_name;
	        m_AttackAllianceName.SetText();

	        m_AttackLocation.m_Text = battle.attack.field_name;
	        m_AttackLocation.SetText();

	        m_DefensePlayerName.m_Text = battle.defense.user_name;
	        m_DefensePlayerName.SetText();

	        m_DefenseAllianceName.m_Text = battle.defense.alliance_name;
	        m_DefenseAllianceName.SetText();

	        m_DefenseLocation.m_Text = battle.defense.field_name;
	        m_DefenseLocation.SetText();

	        // The heading uses string 2213 in alliance mode and 2214 in any other mode.
	        ushort texid;
	        if( mode == ReportNS.CNetUserListRequest.MODE.ALLIANCE ){
	            texid = 2213;
	        }else{
	            texid = 2214;
	        }
	        m_Text.Text = MLTable.GetString( texid );
	    }
	    
	    private void SetStatus( SELECT_STATUS status )
	    {
	        // Only the first choice counts: after ATTACK_PLAYER, a tap on DEFENSE_LOCATION leaves
	        // the status unchanged.
	        if( m_SelectStatus == SELECT_STATUS.NONE ){
	            m_SelectStatus = status;
	        }
	    }
	    
	    private void TapAttackPlayer()
	    {
	        SetStatus(SELECT_STATUS.ATTACK_PLAYER);
	    }
	    private void TapAttackLocation()
	    {
	        SetStatus(SELECT_STATUS.ATTACK_LOCATION);
	    }
	    private void TapDefensePlayer()
	    {
	        SetStatus(SELECT_STATUS.DEFENSE_PLAYER);
	    }
	    private void TapDefenseLocation()
	    {
	        SetStatus(SELECT_STATUS.DEFENSE_LOCATION);
	    }
	}
