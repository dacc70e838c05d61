/*
 * Builds one row of the report list. ReportListItemProxyScript sits on a list container and, a few
 * frames after being enabled, instantiates its body prefab under that container. It hands the
 * report, the tap callbacks and the mode to the ReportListItemScript inside the body, then rescans
 * the container; disabling the proxy destroys the body again. ReportListItemScript.Set then picks
 * a layout from the report type. Each layout decides which location and search buttons stay
 * visible, which names appear, which still icon frame shows and which summary text is set. Reports
 * that are already open, or that get tapped, are dimmed once through ToHalfColor.
 */
using System;
using UnityEngine;

/// <summary>
/// 勝手に増殖するレポートリスト用テイル
/// ListProxy体から分割しました
/// </summary>
[AddComponentMenu("")]	// <= メニューから隠す
public class ReportListItemProxyScript : MonoBehaviour
{
	// 子を生成するプレハブ
	public GameObject					m_PrefabBody;
	// 生成された子
	protected GameObject				m_InstanceBody	= null;

	// コールバック設定
	public ReportListItemScript.Callback m_TapLocation;
	public ReportListItemScript.Callback m_TapReport;
	public ReportListItemScript.Callback m_TapSearch;

	/// <summary>
	/// Report handed to the body when it is created; while this is null, CreateBody builds nothing.
	/// </summary>
	public ReportDataAdapter				m_SimReport	= null;

	public ReportApplicationScript.MODE     m_Mode      = 0;

	/// <summary>
	/// A value of -1 means idle (disabled or already handled), and 1 means the component was just
	/// enabled. Update counts it up and builds the body once it passes 3.
	/// </summary>
	protected int    m_EnableCt		= -1;			// 一定期間待機用カウンタ


	public void OnEnable() {
		// Only starts the delay; the body itself is built later by Update.
		m_EnableCt	= 1;
	}
	public void OnDisable() {
		// Setting -1 cancels a pending build, and destroying the body makes every enable build a
		// fresh one.
		m_EnableCt	= -1;
		DestroyBody();
	}


	private void Update() {
		// 有効になった瞬間 or 生成に失敗している場合
		if( m_EnableCt <= 0 ) {
			// Nothing pending: the component is disabled, the build was already attempted, or it
			// was never enabled.
			return;
		}
		// 有効になってから 3フレーム後に実行
		// 理由: サイズ取れないで例外発生する対策
		m_EnableCt++;
		// The counter goes 1, 2, 3, 4, so creation runs on the third Update after enabling. It is
		// reset to -1 first, so it runs only once per enable.
		if( m_EnableCt > 3 ) {
			// 一度通るように
			m_EnableCt	= -1;
			// 生成
			CreateBody();

			// クリッピングの再設定
			UIListItemContainer uiListItem = GetComponent<UIListItemContainer>();
			// The clipping rect is assigned again only for clipped containers, and only after the
			// new body is in place under the container.
			if( uiListItem.Clipped ) {
				uiListItem.ClippingRect	= uiListItem.ClippingRect;
			}
		}
	}

	#region 子の生成・破棄
	public void CreateBody() {
		// データが無い場合は生成しない
		if( m_SimReport == null ) {
			// The counter is already -1 at this point, so a build skipped for missing data is not
			// retried until the component is enabled again.
			return;
		}

		// コピー済みなら何もしない
		if( m_InstanceBody != null ) {
			// Prevents a second body when CreateBody is called directly while one already exists.
			return;
		}
		// 自分のリストが取れない場合はコピーできない
		UIListItemContainer uiListItem = GetComponent<UIListItemContainer>();
		if( uiListItem == null ) {
			return;
		}
		// 生成して，表示状態に設定
		m_InstanceBody	= Instantiate( m_PrefabBody ) as GameObject;
		m_InstanceBody.SetActive( true );
		// リストの子にして、リストに登録
		m_InstanceBody.transform.parent			= uiListItem.transform;
		m_InstanceBody.transform.localPosition	= Vector3.zero;
		// 機能を引っ張る
		var	reportListItem	= m_InstanceBody.GetComponentInChildren<ReportListItemScript>();
		// Arguments go in Set's parameter order: report, report tap, location tap, search tap,
		// mode.
		reportListItem.Set( m_SimReport, m_TapReport, m_TapLocation, m_TapSearch, m_Mode );

		if( UIManager.Exists() ) {
			// The container rescans its children so the new body's controls are picked up; this is
			// skipped when no UIManager exists.
			uiListItem.ScanChildren();
		}
	}

	public void DestroyBody() {
		if( m_InstanceBody == null ) {
			return;
		}

		// The field is cleared after Destroy so that a later CreateBody builds again instead of
		// returning early.
		Destroy( m_InstanceBody );
		m_InstanceBody	= null;

		// リストを探し直し
		if( UIManager.Exists() ) {
			var	uiListItem = GetComponent<UIListItemContainer>();
			if( uiListItem != null ) {
				uiListItem.ScanChildren();
			}
		}
	}
	#endregion
}


/// <summary>
/// リストで掴んでいた物。ProxyScriptが使っているのはコレ
/// </summary>
[AddComponentMenu("")]	// <= メニューから隠す
public partial class ReportListItemScript : MonoBehaviour
{
	// 定数
	private enum ICON_TYPE {
		/// <summary>
		/// The numeric order is the index that InitIcon passes as the second argument of PlayAnim:
		/// ICON_ATTACK_WIN is 0 and ICON_ARENA_OTHER is 8.
		/// </summary>
		ICON_ATTACK_WIN,
		ICON_ATTACK_LOSE,
		ICON_DEFENSE_WIN,
		ICON_DEFENSE_LOSE,
		ICON_OTHER,
		ICON_ARENA_WIN,					// 闘技場:領主戦
		ICON_ARENA_LOSE,				// 闘技場:領主戦
		ICON_ARENA_DRAW,				// 闘技場:領主戦
		ICON_ARENA_OTHER,				// 闘技場:領主戦 その他
	};

	/// <summary>
	/// Tap handlers receive this row's report adapter.
	/// </summary>
	public delegate void Callback( ReportDataAdapter report );

	public Callback							m_TapLocation;
	public Callback							m_TapReport;
	public Callback							m_TapSearch;

	public ReportApplicationScript.MODE     m_Mode      = 0;

	public ReportDataAdapter				m_SimReport	= null;

	// パーツ
	public PackedSprite						m_Icon;
	public SystemText_Active2Script			m_PlayerName;
	public SystemText_Active2Script			m_OtherName;
	public SpriteText						m_TimeStamp;
	public SystemText_Active2Script			m_SummaryText;
	public SystemText_Active2Script			m_LocationText;
	public UIButton							m_LocationBtn;
	public UIButton							m_LocationRed;
	public UIButton							m_LocationGreen;
	public UIButton							m_SearchBtn;
	
	/// <summary>
	/// Set once the icon and summary have been dimmed, so ToHalfColor never halves them twice.
	/// </summary>
	private bool							m_bHalfColor;

	/// <summary>
	/// Alliance rows hide all four location and search buttons and show the sender's user name and
	/// alliance name.
	/// </summary>
	private void SetAlliance							( SIM_ReportList.SIM_Report report ) {
		m_SearchBtn   .gameObject.SetActive( false );
		m_LocationBtn .gameObject.SetActive( false );
		m_LocationRed .gameObject.SetActive( false );
		m_LocationGreen.gameObject.SetActive( false );

		InitIcon( (int)ICON_TYPE.ICON_OTHER );
		m_PlayerName.Text = report.alliance.from_user_name;
		m_OtherName	.Text = report.alliance.from_alliance_name;
		if( m_SummaryText ) {
			string	text;
			// Text priority: the caption first, then the fixed CREW_MES template, then _string,
			// and only when all of these give nothing, a template chosen by sub_type.
			if( report.alliance.caption.Length > 0 ) {
				// テキストがある場合
				text = HTMLUtility.ProcessNewLine(report.alliance.caption);
			}
			else if( report.sub_type == (int)LMDefine.REPORT_SUB_TYPE.CREW_MES ) {
				text = MLTable.GetString( 1870 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
			}
			else if( report.alliance._string.Length > 0 ) {
				// テキストがある場合
				text = HTMLUtility.ProcessNewLine(report.alliance._string);
			}
			else switch( report.sub_type ) {
			// Any sub_type that is not listed uses the same template as JOIN_REQ, filling
			// [USER_01] and [ALLIANCE_02].
			default:
			case (int)LMDefine.REPORT_SUB_TYPE.JOIN_REQ:
				text = MLTable.GetString( 1498 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				text = text.Replace( "[ALLIANCE_02]"	, report.alliance.to_alliance_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.ASGN_REQ:
				text = MLTable.GetString( 1511 );
				text = text.Replace( "[ALLIANCE_01]"	, report.alliance.from_alliance_name );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				text = text.Replace( "[ALLIANCE_02]"	, report.alliance.to_alliance_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.CREW_ASGN:
				text = MLTable.GetString( 1500 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				text = text.Replace( "[ALLIANCE_01]"	, report.alliance.to_alliance_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.CREW_PERMISSION:		// 連盟参加許可型
				text = MLTable.GetString( 1502 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				text = text.Replace( "[ALLIANCE_01]"	, report.alliance.to_alliance_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.CREW_DELETE:			// 連盟参加許可型
				text = MLTable.GetString( 1503 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				text = text.Replace( "[ALLIANCE_01]"	, report.alliance.to_alliance_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.CREW_STEP_OUT:		// 連盟参加許可型
				text = MLTable.GetString( 1503 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				text = text.Replace( "[ALLIANCE_01]"	, report.alliance.to_alliance_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.ASGN_UPDATE:			// 攻城  更新通知型
				text = MLTable.GetString( 1507 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.CREW_DELETE_PERM:	// 連盟  脱退許可型
				text = MLTable.GetString( 1508 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				break;

			case (int)LMDefine.REPORT_SUB_TYPE.CREW_STEP_OUT_PERM:	// 連盟  脱退許可型
				text = MLTable.GetString( 1509 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				break;
			case (int)LMDefine.REPORT_SUB_TYPE.CREW_MES:
				text = MLTable.GetString( 1870 );
				text = text.Replace( "[USER_01]"		, report.alliance.from_user_name );
				break;
			case (int)LMDefine.REPORT_SUB_TYPE.FIELD_INTERVENE_ASSIGN:	// フィールド 城出撃通知（領主戦進出）
				text = HTMLUtility.ProcessNewLine(report.alliance._string);
				break;
			case 22:
			case 23:
				text = HTMLUtility.ProcessNewLine(report.alliance._string);
				break;
			}
			// Set only when the row has a summary text part; rows without one show just the names
			// and the icon.
			m_SummaryText.Text = text;
		}
	}

	/// <summary>
	/// player fills the first name slot and other fills the second. Callers swap attack and defense
	/// to put the shown side first, and either text part may be missing.
	/// </summary>
	private void SetBattlePlayerInfo				( ref SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player
												, ref SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player other ) {
		if ( m_PlayerName ) {
			m_PlayerName.Text = player.user_name;
		}
		if ( m_OtherName ) {
			m_OtherName.Text = other.user_name;
		}
	}



	//
	// 攻撃
	//
	private void SetBattleAttack					( SIM_ReportList.SIM_Report report ) {
		// Attack rows keep the search button, hide both flag buttons and use the defense field's
		// name as the location.
		m_SearchBtn   .gameObject.SetActive( true );
		m_LocationRed .gameObject.SetActive( false );
		m_LocationGreen.gameObject.SetActive( false );

		m_LocationText.Text = report.battle.defense.field_name;
		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		// Only a battle_result equal to Define.WINLOSE.Win counts as a win; any other value gives
		// the lose icon.
		bool	is_win		= report.battle.battle_result == (int)Define.WINLOSE.Win;
		int		icon_win	= (int)ICON_TYPE.ICON_ATTACK_WIN;
		int		icon_lose	= (int)ICON_TYPE.ICON_ATTACK_LOSE;
		int		icon_type	= is_win ? icon_win : icon_lose;
		InitIcon( icon_type );

		if ( m_SummaryText ) {
			// sub_type is read as REPORT_BATTLE_KIND. Any value other than the two attack
			// variants, including the defence kinds, uses the plain attack texts.
			switch ( (Report.REPORT_BATTLE_KIND)report.sub_type ) {
			default:
			case Report.REPORT_BATTLE_KIND.ATTACK:				// 攻撃
				if ( is_win == true ) {
					m_SummaryText.Text = MLTable.GetString( 3416 );
				} else {
					m_SummaryText.Text = MLTable.GetString( 3417 );
				}
				break;

			case Report.REPORT_BATTLE_KIND.ATTACK_ROBBERY:		// 攻撃:略奪
				if ( is_win == true ) {
					m_SummaryText.Text = MLTable.GetString( 3418 );
				} else {
					m_SummaryText.Text = MLTable.GetString( 3419 );
				}
				break;
			
			// Damage reports use one text whatever the result.
			case Report.REPORT_BATTLE_KIND.ATTACK_DAMAGE:		// 攻撃:被害あり
				m_SummaryText.Text = MLTable.GetString( 3420 );
			break;
			}
		}
	}
	
	//
	// 防衛
	//
	private void SetBattleDefense							( SIM_ReportList.SIM_Report report ) {
		// Same layout as the attack row, except the defender is shown in the player slot and the
		// attacker in the other slot.
		m_SearchBtn   .gameObject.SetActive( true );
		m_LocationRed .gameObject.SetActive( false );
		m_LocationGreen.gameObject.SetActive( false );

		m_LocationText.Text = report.battle.defense.field_name;
		SetBattlePlayerInfo( ref report.battle.defense, ref report.battle.attack );

		bool	is_win		= report.battle.battle_result == (int)Define.WINLOSE.Win;
		int		icon_win	= (int)ICON_TYPE.ICON_DEFENSE_WIN;
		int		icon_lose	= (int)ICON_TYPE.ICON_DEFENSE_LOSE;
		int		icon_type	= is_win ? icon_win : icon_lose;
		InitIcon( icon_type );

		if ( m_SummaryText ) {
			switch ( (Report.REPORT_BATTLE_KIND)report.sub_type ) {
			default:
			case Report.REPORT_BATTLE_KIND.DEFENCE:				// 防衛
				if ( is_win == true ) {
					m_SummaryText.Text = MLTable.GetString( 3421 );
				} else {
					m_SummaryText.Text = MLTable.GetString( 3422 );
				}
				break;

			case Report.REPORT_BATTLE_KIND.DEFENCE_SUPPORT:		// 防衛:援軍
				if ( is_win == true ) {
					m_SummaryText.Text = MLTable.GetString( 3423 );
				} else {
					m_SummaryText.Text = MLTable.GetString( 3424 );
				}
				break;
			
			// Robbery defence reuses the plain defence texts, 3421 and 3422.
			case Report.REPORT_BATTLE_KIND.DEFENCE_ROBBERY:		// 防衛:略奪
				if ( is_win == true ) {
					m_SummaryText.Text = MLTable.GetString( 3421 );
				} else {
					m_SummaryText.Text = MLTable.GetString( 3422 );
				}
				break;
			
			case Report.REPORT_BATTLE_KIND.DEFENCE_DAMAGE:		// 防衛:被害あり
				m_SummaryText.Text = MLTable.GetString( 3425 );
				break;
			}
		}
	}
	
	//
	// 攻城戦
	//
	private void SetBattleRaid							( SIM_ReportList.SIM_Report report ) {
		// Raid rows hide the search and location buttons. Types 22 and 23 hide the green flag and
		// keep the red one, and every other type hides the red flag.
		m_SearchBtn.gameObject.SetActive( false );
		m_LocationBtn.gameObject.SetActive( false );
		m_LocationText.Text = report.battle.defense.field_name;

		// 攻め側は赤旗攻め込みアイコン
		switch (report.type)
		{
			case 22:
			case 23:
				m_LocationGreen.gameObject.SetActive( false );
				break;
			default:
				m_LocationRed.gameObject.SetActive( false );
				break;
		}

		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		const int	icon_win	= (int)ICON_TYPE.ICON_ARENA_WIN;
		const int	icon_lose	= (int)ICON_TYPE.ICON_ARENA_LOSE;
		const int	icon_draw	= (int)ICON_TYPE.ICON_ARENA_DRAW;
		// A draw takes priority over the result: a nonzero battle_draw gives the draw icon, and
		// otherwise any nonzero battle_result is a win. Unlike the attack and defense rows, this
		// does not compare against Define.WINLOSE.Win.
		int			icon_type	= report.battle.battle_draw != 0 ? icon_draw
								: report.battle.battle_result != 0 ? icon_win : icon_lose;
		InitIcon( icon_type );

		if ( m_SummaryText ) {
			ushort			text_win		= 2029;
			ushort			text_lose		= 2027;
			ushort			text_draw		= 2031;
			ushort			text;
			
			// Only types 7 and 11 switch to win and lose texts 2030 and 2028, while the draw text
			// is shared. Set sends types 19 to 23 here, so through Set the first branch is taken.
			// For example, type 19 with draw 0 and result 1 gives icon_win and text 2029.
			switch( report.type )
			{
				// 攻城戦
				case 6:
				default:
					// 攻撃者側は赤旗攻め込みアイコン
					switch( icon_type )
					{
						// icon_type is always one of the three constants, so the inner default
						// only serves to keep text definitely assigned.
						default:
						case icon_draw:				text = text_draw;		break;
						case icon_win:				text = text_win;		break;
						case icon_lose:				text = text_lose;		break;
					}
					break;
					
				// 救援
				case 7:
				case 11:
					// 攻撃者側は赤旗攻め込みアイコン
					text_win			= 2030;
					text_lose			= 2028;
					switch( icon_type )
					{
						default:
						case icon_draw:				text = text_draw;		break;
						case icon_win:				text = text_win;		break;
						case icon_lose:				text = text_lose;		break;
					}
					break;
			}
			
			m_SummaryText.Text = MLTable.GetString( text );
		}
	}
	
	//
	// アリーナ
	//
	private void SetArenaAlliance							( SIM_ReportList.SIM_Report report ) {
		m_SearchBtn   .gameObject.SetActive( false );
		m_LocationBtn .gameObject.SetActive( false );
		m_LocationText.Text = report.battle.defense.field_name;

		// 攻め側は赤旗攻め込みアイコン
		switch (report.type)
		{
			// Set sends only types 24 and 25 here, so through Set it is always the green flag that
			// is hidden.
			case 24:
			case 25:
				m_LocationGreen.gameObject.SetActive( false );
				break;
			default:
				m_LocationRed.gameObject.SetActive( false );
				break;
		}

		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		InitIcon( (int)ICON_TYPE.ICON_ARENA_OTHER );

		if ( m_SummaryText ) {
			string  text = string.Empty;
			if( report.battle.caption.Length > 0 ) {
				// テキストがある場合
				text = HTMLUtility.ProcessNewLine(report.battle.caption);
			} else if( report.battle._string.Length > 0 ) {
				// テキストがある場合
				text = HTMLUtility.ProcessNewLine(report.battle._string);
			}
			m_SummaryText.Text = text;
		}
	}
	
	//
	// 闘技場
	//
	private void SetBattleExam							( SIM_ReportList.SIM_Report report ) {
		// Arena rows hide the search button and both flag buttons; the location button is left as
		// it is.
		m_SearchBtn   .gameObject.SetActive( false );
		m_LocationRed .gameObject.SetActive( false );
		m_LocationGreen.gameObject.SetActive( false );

		m_LocationText.Text = report.battle.defense.field_name;
		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		const int	icon_win	= (int)ICON_TYPE.ICON_ARENA_WIN;
		const int	icon_lose	= (int)ICON_TYPE.ICON_ARENA_LOSE;
		const int	icon_draw	= (int)ICON_TYPE.ICON_ARENA_DRAW;
		int			icon_type	= report.battle.battle_draw != 0 ? icon_draw
								: report.battle.battle_result != 0 ? icon_win : icon_lose;
		InitIcon( icon_type );

		if ( m_SummaryText ) {
			ushort			text_win		= 2029;
			ushort			text_lose		= 2027;
			ushort			text_draw		= 2031;
			ushort			text;
			
			// Set sends only type 8 here, so through Set the text is 2029, 2027 or 2031, following
			// the icon.
			switch( report.type )
			{
				// 攻城戦
				case 6:
				default:
					// 攻撃者側は赤旗攻め込みアイコン
					switch( icon_type )
					{
						default:
						case icon_draw:				text = text_draw;		break;
						case icon_win:				text = text_win;		break;
						case icon_lose:				text = text_lose;		break;
					}
					break;
					
				// 救援
				case 7:
				case 11:
					// 攻撃者側は赤旗攻め込みアイコン
					text_win			= 2030;
					text_lose			= 2028;
					switch( icon_type )
					{
						default:
						case icon_draw:				text = text_draw;		break;
						case icon_win:				text = text_win;		break;
						case icon_lose:				text = text_lose;		break;
					}
					break;
			}
			
			m_SummaryText.Text = MLTable.GetString( text );
		}
	}



	//
	// 白兵戦・英雄戦
	//
	private void SetBattleDuel							( SIM_ReportList.SIM_Report report ) {
		// Duel and hero rows hide the search and location buttons and choose the flag from the
		// side that GetPlayerSide gives for the type.
		m_SearchBtn.gameObject.SetActive( false );
		m_LocationBtn.gameObject.SetActive( false );
		m_LocationText.Text = report.battle.defense.field_name;

		// 攻め側は赤旗攻め込みアイコン
		// The report type tells the side (Report.GetPlayerSide): an attack keeps the red flag, a
		// defence the green one.
		if( Report.GetPlayerSide( report.type ) == Report.BTL_SIDE_KIND.ATTACK ) {
			m_LocationGreen.gameObject.SetActive( false );
		} else {
			m_LocationRed.gameObject.SetActive( false );
		}

		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		const int	icon_win	= (int)ICON_TYPE.ICON_ARENA_WIN;
		const int	icon_lose	= (int)ICON_TYPE.ICON_ARENA_LOSE;
		const int	icon_draw	= (int)ICON_TYPE.ICON_ARENA_DRAW;
		int			icon_type	= report.battle.battle_draw != 0 ? icon_draw
								: report.battle.battle_result != 0 ? icon_win : icon_lose;
		InitIcon( icon_type );

		if ( m_SummaryText ) {
			ushort			text_win		= 2029;
			ushort			text_lose		= 2027;
			ushort			text_draw		= 2031;
			ushort			text;

			// Types 7 and 11 use 2030 and 2028 for win and lose. For example, type 4 with draw 0
			// and a nonzero result shows 2029, and GetPlayerSide gives defense for it, so the red
			// flag is hidden.
			switch( report.type )
			{
				// 攻城戦
				case 6:
				default:
					switch( icon_type )
					{
						default:
						case icon_draw:				text = text_draw;		break;
						case icon_win:				text = text_win;		break;
						case icon_lose:				text = text_lose;		break;
					}
					break;

				// 救援
				case 7:
				case 11:
					text_win			= 2030;
					text_lose			= 2028;
					switch( icon_type )
					{
						default:
						case icon_draw:				text = text_draw;		break;
						case icon_win:				text = text_win;		break;
						case icon_lose:				text = text_lose;		break;
					}
					break;
			}

			m_SummaryText.Text = MLTable.GetString( text );
		}
	}

	//
	// debris raid (types 14 to 18), 英雄偵察戦 (26)
	//
	private void SetBattleDebrisRaid					( SIM_ReportList.SIM_Report report ) {
		// Uses the same flag and icon rules as the duel row. Of the types Set routes here, only 15
		// counts as attack and keeps the red flag; 14, 16 to 18 and 26 keep the green one.
		m_SearchBtn.gameObject.SetActive( false );
		m_LocationBtn.gameObject.SetActive( false );
		m_LocationText.Text = report.battle.defense.field_name;

		// 攻め側は赤旗攻め込みアイコン
		if( Report.GetPlayerSide( report.type ) == Report.BTL_SIDE_KIND.ATTACK ) {
			m_LocationGreen.gameObject.SetActive( false );
		} else {
			m_LocationRed.gameObject.SetActive( false );
		}

		// The defence is the raided monster; its name comes in defense.user_name.
		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		const int	icon_win	= (int)ICON_TYPE.ICON_ARENA_WIN;
		const int	icon_lose	= (int)ICON_TYPE.ICON_ARENA_LOSE;
		const int	icon_draw	= (int)ICON_TYPE.ICON_ARENA_DRAW;
		int			icon_type	= report.battle.battle_draw != 0 ? icon_draw
								: report.battle.battle_result != 0 ? icon_win : icon_lose;
		InitIcon( icon_type );

		if ( m_SummaryText ) {
			// The summary does not depend on the type: 2029 for a win, 2027 for a loss, 2031 for a
			// draw.
			ushort			text;
			switch( icon_type )
			{
				default:
				case icon_draw:				text = 2031;		break;
				case icon_win:				text = 2029;		break;
				case icon_lose:				text = 2027;		break;
			}
			m_SummaryText.Text = MLTable.GetString( text );
		}
	}

	/// <summary>
	/// 50% 暗色化
	/// </summary>
	private Color							HalfColor			( Color col ) {
		// Halves red, green and blue and leaves alpha as it is; for example, (1, 0.8, 0.4, 1)
		// becomes (0.5, 0.4, 0.2, 1).
		col.r /= 2;
		col.g /= 2;
		col.b /= 2;
		return col;
	}
	
	/// <summary>
	/// PCは扱いがグロイのでここで暗色化する
	/// 既に暗色化していた場合は 0.5 倍にしない
	/// </summary>
	private void							ToHalfColor			() {
		// The flag belongs to the instance. A body rebuilt by the proxy starts undimmed, and Set
		// dims it again if the report is open.
		if( m_bHalfColor ) {
			return;
		}
		m_bHalfColor = true;

		m_Icon				.Color = HalfColor( m_Icon				.Color );
		// Only the icon and the summary text are darkened; the names and the timestamp keep their
		// colors.
		m_SummaryText.m_TextSprite.Color = HalfColor( m_SummaryText	.m_TextSprite.Color );
	}



	/// <summary>
	/// 設定
	/// </summary>	
	public void Set							( ReportDataAdapter simReport
											, Callback TapReport
											, Callback TapLocation
											, Callback TapSearch								
											, ReportApplicationScript.MODE Mode) {
		// The proxy calls this once, right after instantiating the body. It stores the report,
		// callbacks and mode, then fills the timestamp and the layout for the report type.
		m_SimReport		= simReport;

		m_TapReport		= TapReport;
		m_TapLocation	= TapLocation;
		m_TapSearch		= TapSearch;
		m_Mode		= Mode;

		if (Mode == ReportApplicationScript.MODE.ARENA)
		{
			// Arena mode drops the location callback, so TapLocation does nothing there.
			m_TapLocation = null;
		}
        
		// A report that has already been opened is shown dimmed.
		if( simReport.GetOpenFlg() ) {
            ToHalfColor();
        }

		// 時刻を入れる
		if ( m_TimeStamp ) {
			m_TimeStamp.Text = BundleInfo.GetSystemDateTime0( simReport.m_SimReport.timestamp, BundleInfo.DateStyle.MEDIUM );
		}
		
		// 差を吸収
		switch ( simReport.m_SimReport.type ) {
		// Unlisted types, 27 among them, fall to the attack layout.
		default:
		case 1:							// 攻撃
			SetBattleAttack( simReport.m_SimReport );
			break;

		case 2:							// 防衛
			SetBattleDefense( simReport.m_SimReport );
			break;

		case 3:							// 連盟
		// Type 28 uses the alliance layout, which reads report.alliance rather than the battle
		// data.
		case 28:						// フィールド
			SetAlliance( simReport.m_SimReport );
			break;

		case 4:		case 5:		case 6:		case 7:
		case 9:		case 10:	case 11:
		case 29:	case 30:	case 31:	case 32:	case 33:	case 34:	// 白兵戦・英雄戦

			// 白兵戦と英雄戦は同じ表示
			SetBattleDuel( simReport.m_SimReport );
			break;

		case 19:	case 20:	case 21:	case 22:	case 23:	// 攻城戦・救援依頼
			SetBattleRaid( simReport.m_SimReport );
			break;

		case 14:	case 15:	case 16:	case 17:	case 18:
		case 26:						// 英雄偵察戦
			SetBattleDebrisRaid( simReport.m_SimReport );
			break;
		
		case 8:							// 闘技場
			SetBattleExam( simReport.m_SimReport );
			break;
		
		case 24:						// 領主戦:勝利
		case 25:						// 領主戦:敗北
			SetArenaAlliance( simReport.m_SimReport );
			break;
		}
	}

	/// <summary>
	/// 規定のアイコン状態を設定
	/// </summary>
	private void InitIcon( int index ) {
		// Starts the sprite animation with the ICON_TYPE value as the second argument and pauses
		// at once, so one still frame marks the row's state.
		m_Icon.PlayAnim( 0, index );
		m_Icon.PauseAnim();
	}

	/// <summary>
	/// タップ処理
	/// </summary>
	private void TapLocation() {
		// Each tap handler checks its callback first, so a missing callback makes the tap do
		// nothing.
		if ( m_TapLocation != null ) {
			m_TapLocation( m_SimReport );
		}
	}
	private void TapReport() {
		if ( m_TapReport != null ) {
			m_TapReport( m_SimReport );

            // Dimming happens only when a report callback exists, so the row marks itself opened
            // after the handler has run.
            ToHalfColor();
		}
	}

	private void OnEnable()
	{
		// On every enable of an alliance row (type 3), the location button's renderer is turned
		// off and its object is hidden.
		if (m_SimReport != null)
		{
			switch (m_SimReport.m_SimReport.type)
			{
				case 3:					// 連盟
					
					if(m_LocationBtn)
					{
						m_LocationBtn.renderer.enabled = false;
						m_LocationBtn.gameObject.SetActive( false );		
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Forwards the row's report to the search callback when one is set.
	/// </summary>
	private void TapSearch()
	{
		if (m_TapSearch != null)
		{
			m_TapSearch(m_SimReport);
		}
	}
    
};
