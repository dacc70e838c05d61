/*
 * Fills the history-book window from one SIM_HistoryBookDetail. Names, ranks and scores are
 * written as text, and the alliance post as a localized string. All job slots are hidden first,
 * then filled in slot order with jobs above level 1, so unused slots stay hidden. The book's free
 * text goes to the other-texts area.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class ProfileHistoryWindowItemScript : MonoBehaviour
{
	// -------------------------------------------------------
	// Protected member variables
	protected SIM_HistoryBookDetail	m_History;

	// -------------------------------------------------------
	// Public memeber variables
	public SystemText_Active2Script 	m_UserName;

	public SpriteText	m_World;
	public SpriteText	m_Season;
	public SpriteText	m_PersonalRank;
	public SpriteText	m_PersonalScore;
	public SpriteText	m_AttackRank;
	public SpriteText	m_AttackScore;
	public SpriteText	m_DefenseRank;
	public SpriteText	m_DefenseScore;
	public SpriteText	m_Base;
	public SpriteText	m_Population;
	public SystemText_Active2Script 	m_AllanceName;
	public SpriteText	m_Post;
	public SpriteText	m_AllianceRank;
	public SpriteText	m_AllianceScore;

	public SpriteText[]	m_JobNames;
	public SpriteText[]	m_JobLevels;

	public ReportTextAreaSystemScript	m_OtherTexts;

	// -------------------------------------------------------
	// Public Functions

	public void Set( SIM_HistoryBookDetail detail )
	{
		// A null detail leaves every field as it was.
		if( detail == null ) return;

		m_History = detail;

		SIM_HistoryBookDetail.HistoryBook History = detail.history_book;

		m_UserName.Text = History.name;
		m_World.Text = History.world;
		m_Season.Text = History.season;
		m_PersonalRank.Text = History.personal.rank.ToString();
		m_PersonalScore.Text = History.personal.score.ToString();
		m_AttackRank.Text = History.attack.rank.ToString();
		m_AttackScore.Text = History.attack.score.ToString();
		m_DefenseRank.Text = History.defense.rank.ToString();
		m_DefenseScore.Text = History.defense.score.ToString();
		m_Base.Text = History.base_num.ToString();
		m_Population.Text = History.population.ToString();
		m_AllanceName.Text = History.alliance.name;
		// Roles 0, 2 and 1 each pick their own message; any other value leaves m_Post unchanged.
		switch(History.alliance.alliance_role){
		case 0:
			m_Post.Text = MLTable.GetString( MsgIndex.uhb_110_1850 );										
			break;
		case 2:
			m_Post.Text = MLTable.GetString( MsgIndex.uhb_110_1851 );										
			break;
		case 1:
			m_Post.Text = MLTable.GetString( MsgIndex.uhb_110_1852 );										
			break;
		}
		m_AllianceRank.Text = History.alliance.rank.ToString();
		m_AllianceScore.Text = History.alliance.score.ToString();
		
		for( int ii = 0; ii < m_JobNames.Length;ii++){
			m_JobNames[ii].gameObject.SetActive( false );
		}
		for( int ii = 0; ii < m_JobLevels.Length; ii++){
			m_JobLevels[ii].gameObject.SetActive( false );
		}
		{
			var ids = new[] {
				MsgIndex.uhb_100_2358,
				MsgIndex.uhb_100_2359,
				MsgIndex.uhb_100_2360,
				MsgIndex.uhb_100_2361,
				MsgIndex.uhb_100_2362
			};
			int index = 0;
			for( int kk = 0, len = History.jobs.Length; kk < len; kk++ )
			{
				SIM_HistoryBookDetail.HistoryBook.Job job = History.jobs[kk];
				// Jobs at level 1 or below take no slot. Levels [1, 3, 2] fill slots 0 and 1 with
				// 3 and 2.
				if( 1 >= job.level ){
					continue;
				}
				
				SpriteText num = m_JobLevels[ index ];
				SpriteText name = m_JobNames[ index ];
				index++;
				num.Text = job.level.ToString();
				num.gameObject.SetActive( true );
				// job_id 1..5 maps to the five labels, and out-of-range ids are clamped: 0 gives
				// the first label and 9 the last.
				int idx = job.job_id-1;
				idx = Math.Max( 0, idx );
				idx = Math.Min( ids.Length-1, idx );
				name.Text =  MLTable.GetString( ids[ idx ] );
				name.gameObject.SetActive( true );
			}
		
		}

		m_OtherTexts.AddString( History.text );
	}
}
