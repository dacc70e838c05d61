/*
 * Builds arena server requests and turns their dictionary replies into plain data objects. Each
 * request builder posts a WWWForm to an endpoint under ServerComWork.stBaseURL, with the shared
 * header, the caller's delegate and a RESPONSE_TYPE tag. SIM_Arena.Parse assembles the top screen
 * from per-mode sections; each section's static Parse returns null when its key is absent. The
 * battle responses share SIM_ArenaBattle, which holds an optional replay report and telop data.
 * CNetArenaBattle picks a battle endpoint from its transition and code fields, and the generic
 * duel lists parse base fields before subclass fields through a virtual Parse chain.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 闘技場トップ
/// </summary>
public class SIM_Arena
{
	///=====================================================================================================================
	/// 闘技場トップAPI
	/// </summary>
	public static ServerWebRequest callDelegate(bool _is_terminator,  ServerWebRequest.ResponseDelegate _delegate )
	{
		// The arena top request sends an empty form, so only the endpoint and the response type
		// identify it.
		String url  = ServerComWork.stBaseURL + "Arena.do";
		
		//----------------------------------------
		//	FORMを作る
		//----------------------------------------
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();

		return new ServerWebRequest( url,
		                             form,
		                             ServerComWork.hsHeader,
		                             _delegate,
		                             ServerConst.RESPONSE_TYPE.SimArena,
		                             _is_terminator );
	}

	///=====================================================================================================================
	/// 闘技場モード情報
	/// </summary>
	public class SIM_ModeInfo
	{
		public bool		is_open;	// true:開催中
		public int		free_num;	// 本日遊べる回数
		public string	info;		// メッセージ

		///---------------------------------------------------------------------------------------------
		/// データ詰め込み
		/// </summary>
		public SIM_ModeInfo( Dictionary<string, object> _json )
		{
			// The default passed here is 1, unlike the 0 given for event, has_debris and is_ngz,
			// so is_open comes out true whenever that default is taken. Any nonzero value also
			// reads as true.
			is_open = ServerUtility.ToInt32( _json, "is_open", 1 ) != 0;
			free_num = ServerUtility.ToInt32( _json, "free_num", 0 );
			info = ServerUtility.ToString( _json, "info", string.Empty );
		}

		///---------------------------------------------------------------------------------------------
		/// パース
		/// </summary>
		public static SIM_Arena.SIM_ModeInfo Parse( Dictionary<string, object> _json, string _list_name )
		{
			// Returns null when the key is missing, so each mode field in SIM_Arena can be null
			// and must be checked before use.
			if( _json.ContainsKey( _list_name ) == true )
			{
				// The section must be a nested dictionary; with any other type the as cast passes
				// null to the constructor.
				return new SIM_Arena.SIM_ModeInfo( _json[ _list_name ] as Dictionary<string, object> );
			}
			
			return null;
		}
	}

	/// <summary>
	/// 挑戦闘技場情報
	/// </summary>
	public class SIM_ModeInfoTrial : SIM_ModeInfo
	{
		public bool		is_event;	// true:現在挑戦中のバトルレースがイベント専用

		///---------------------------------------------------------------------------------------------
		/// データ詰め込み
		/// </summary>
		public SIM_ModeInfoTrial( Dictionary<string, object> _json ) : base( _json )
		{
			// イベント専用フラグ
			is_event = ServerUtility.ToInt32( _json, "event", 0 ) != 0;
		}

		///---------------------------------------------------------------------------------------------
		/// パース
		/// </summary>
		public static new SIM_Arena.SIM_ModeInfoTrial Parse( Dictionary<string, object> _json, string _list_name )
		{
			// Hides the base Parse with new and builds the derived type, so the "event" flag is
			// read. Calling SIM_ModeInfo.Parse instead would build a plain SIM_ModeInfo without
			// it.
			if( _json.ContainsKey( _list_name ) == true )
			{
				return new SIM_Arena.SIM_ModeInfoTrial( _json[ _list_name ] as Dictionary<string, object> );
			}
			
			return null;
		}

	}

	/// <summary>
	/// ディアブリのかけらで闘技場情報
	/// </summary>
	public class SIM_ModeInfoDebris : SIM_ModeInfo
	{
		public bool		has_debris;		// true:出現中

		///---------------------------------------------------------------------------------------------
		/// データ詰め込み
		/// </summary>
		public SIM_ModeInfoDebris( Dictionary<string, object> _json ) : base( _json )
		{
			// ディアブリのかけら出現フラグ
			has_debris = ServerUtility.ToInt32( _json, "has_debris", 0 ) != 0;
		}

		///---------------------------------------------------------------------------------------------
		/// パース
		/// </summary>
		public static new SIM_Arena.SIM_ModeInfoDebris Parse( Dictionary<string, object> _json, string _list_name )
		{
			// Same key lookup as the base Parse, but it constructs SIM_ModeInfoDebris, so
			// has_debris is read along with the base fields.
			if( _json.ContainsKey( _list_name ) == true )
			{
				return new SIM_Arena.SIM_ModeInfoDebris( _json[ _list_name ] as Dictionary<string, object> );
			}
			
			return null;
		}

	}

	///=====================================================================================================================
	/// ディアブリのかけら
	/// </summary>
	public class SIM_DebrisInfo
	{
		public int    x;
		public int    y;
		public string name;			// 投稿者
		public string monster_name;	// モンスター名
		public string level;		// レベル

		///---------------------------------------------------------------------------------------------
		/// データ詰め込み
		/// </summary>
		public SIM_DebrisInfo( Dictionary<string, object> _json )
		{
			// Coordinates default to 0. level is kept as a string and uses "-" as its default,
			// unlike the empty-string defaults of the other text fields.
			x = ServerUtility.ToInt32( _json, "x", 0 );
			y = ServerUtility.ToInt32( _json, "y", 0 );
			name = ServerUtility.ToString( _json, "name", string.Empty );
			monster_name = ServerUtility.ToString( _json, "monster_name", string.Empty );
			level = ServerUtility.ToString( _json, "level", "-" );
		}

		///---------------------------------------------------------------------------------------------
		/// パース
		/// </summary>
		public static SIM_Arena.SIM_DebrisInfo[] Parse( Dictionary<string, object> _json, string _list_name )
		{
			// A missing key returns null rather than an empty array; a present but empty list
			// returns a zero-length array.
			if( _json.ContainsKey( _list_name ) == true )
			{
				List<object> listDebris = _json[ _list_name ] as List<object>;
				
				// The length comes from the list, so the value under the key must be a
				// List<object>; otherwise the as cast yields null and the Count access throws.
				SIM_Arena.SIM_DebrisInfo[] simDebrisList = new SIM_Arena.SIM_DebrisInfo[ listDebris.Count ];
				for( int i = 0; i < simDebrisList.Length; ++i )
				{
					// Each element is cast to a dictionary; an element of any other type reaches
					// the constructor as null.
					simDebrisList[ i ] = new SIM_Arena.SIM_DebrisInfo( listDebris[ i ] as Dictionary<string, object> );
				}
				
				return simDebrisList;
			}

			return null;
		}
	}

	/// <summary>
	/// 闘技場モード
	/// </summary>
	public enum MODE
	{
		/// <summary>
		/// Values run from RANK at 0 to DEBRIS_RAID at 5. MAX is 6, which equals the number of
		/// modes listed before it.
		/// </summary>
		RANK = 0,		// ランク闘技場
		EVENT,			// イベント闘技場
		FREE,			// フリーデュエル
		TRIAL,			// 挑戦闘技場
		RAID,			// 強襲戦
		DEBRIS_RAID,	// ディアブリのかけら闘技場
		MAX,			// 最大数
	};

	public bool				is_ngz;			// true:ディアブリのかけらイベントが有る場合
	public string			info;			// 報酬メッセージ
	/// <summary>
	/// Each mode field stays null when its key is missing from the reply.
	/// </summary>
	public SIM_ModeInfo		rank_info;		// ランク闘技場情報
	/// <summary>
	/// SIM_Arena.Parse fills this from the "duel_info" key.
	/// </summary>
	public SIM_ModeInfo		event_info;		// イベント闘技場情報
	public SIM_ModeInfo		free_info;		// フリーデュエル情報
	/// <summary>
	/// SIM_Arena.Parse fills this from the "exam_info" key through SIM_ModeInfoTrial.Parse, so the
	/// event flag is included.
	/// </summary>
	public SIM_ModeInfoTrial trial_info;	// 挑戦闘技場情報
	public SIM_ModeInfo		raid_info;		// 強襲戦情報
	public SIM_ModeInfoDebris debris_info;	// ディアブリのかけら闘技場情報
	/// <summary>
	/// Null when the reply has no "debris_list" key; otherwise it holds one entry per listed item.
	/// </summary>
	public SIM_DebrisInfo[]	debris_list;	// ディアブリのかけら

    ///---------------------------------------------------------------------------------------------
	/// パース
    /// </summary>
	public void Parse( Dictionary<string, object> _json )
	{
		// ディアブリのかけらイベントフラグ
		is_ngz = ServerUtility.ToInt32( _json, "is_ngz", 0 ) != 0;
		// 報酬メッセージ
		info = ServerUtility.ToString( _json, "info", string.Empty );
		// ランク闘技場情報
		rank_info = SIM_Arena.SIM_ModeInfo.Parse( _json, "rank_info" );
		// イベント闘技場情報
		event_info = SIM_Arena.SIM_ModeInfo.Parse( _json, "duel_info" );
		// フリーデュエル情報
		free_info = SIM_Arena.SIM_ModeInfo.Parse( _json, "free_info" );
		// 挑戦闘技場情報
		trial_info = SIM_Arena.SIM_ModeInfoTrial.Parse( _json, "exam_info" );
		// 強襲戦情報
		raid_info = SIM_Arena.SIM_ModeInfo.Parse( _json, "raid_info" );
		// ディアブリのかけら闘技場情報
		debris_info = SIM_Arena.SIM_ModeInfoDebris.Parse( _json, "debris_info" );
		// ディアブリのかけら
		debris_list = SIM_Arena.SIM_DebrisInfo.Parse( _json, "debris_list" );
	}
};
/// <summary>
/// 闘技場トップレスポンス
/// </summary>
public class SimArenaResponse : CIResponse
{
	public SIM_Arena data;

	public SimArenaResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public void Parse( Dictionary<string, object> _json )
	{
		// Creates a new SIM_ArenaBattle-free SIM_Arena on each call, and its Parse assigns every
		// field, leaving mode sections null when their keys are absent.
		data = new SIM_Arena();
		data.Parse( _json );
	}
};

/// <summary>
/// 闘技場バトル（PVP系）
/// </summary>
public class SIM_ArenaBattle
{
	/// <summary>
	/// Stays null when the reply has no "report" key.
	/// </summary>
	public SIM_ReportList.SIM_Report report;	//! リプレイ情報
	/// <summary>
	/// Always assigned after parsing, because it is passed to Parse_SIM_TelopData as an out
	/// argument.
	/// </summary>
	public SIM_Telop telop;		//! テロップ情報
}

/// <summary>
/// 闘技場バトルレスポンス（PVP系）
/// </summary>
public class SimArenaBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public void Parse( Dictionary<string,object> dict )
	{
		// Creates a new SIM_ArenaBattle on each call, so a report from an earlier reply does not
		// survive a reply that lacks one.
		data = new SIM_ArenaBattle();

		// The report is optional. When present it must be a dictionary, and
		// SimReportListResponse.Parse writes data.report through out.
		if( dict.ContainsKey( "report" ) == true ) {
			Dictionary<string, object> report_dict = dict[ "report" ] as Dictionary<string, object>;

			// レポート情報
			SimReportListResponse.Parse( report_dict, out data.report );
		}

		// テロップパース
		ServerUtility.Parse_SIM_TelopData(dict, out data.telop);
	}
}
/// <summary>
/// 闘技場バトルレスポンス（レイド系）
/// </summary>
public class SimArenaRaidBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SimArenaRaidBattleResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public void Parse( Dictionary<string,object> dict )
	{
		// Same steps as SimArenaBattleResponse.Parse; only the response class differs, so each
		// battle kind has its own response type.
		data = new SIM_ArenaBattle();

		// リプレイレポート
		if( dict.ContainsKey( "report" ) == true ) 
		{
			Dictionary<string, object> report_dict = dict[ "report" ] as Dictionary<string, object>;

			// レポート情報
			SimReportListResponse.Parse( report_dict, out data.report );
		}

		// テロップパース
		ServerUtility.Parse_SIM_TelopData(dict, out data.telop);
	}
}
/// <summary>
/// 闘技場バトルレスポンス（ディアブリ討伐系）
/// </summary>
public class SimArenaDebrisRaidBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SimArenaDebrisRaidBattleResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public void Parse( Dictionary<string,object> dict )
	{
		// Same parsing as the other battle responses: optional report first, then the telop.
		data = new SIM_ArenaBattle();

		// リプレイレポート
		if( dict.ContainsKey( "report" ) == true ) 
		{
			Dictionary<string, object> report_dict = dict[ "report" ] as Dictionary<string, object>;

			// レポート情報
			SimReportListResponse.Parse( report_dict, out data.report );
		}

		// テロップパース
		ServerUtility.Parse_SIM_TelopData(dict, out data.telop);
	}
}
/// <summary>
/// 闘技場バトルレスポンス（挑戦闘技場系）
/// </summary>
public class SimArenaExamBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SimArenaExamBattleResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public void Parse( Dictionary<string,object> dict )
	{
		// Same parsing as the other battle responses, written with the brace on the if line.
		data = new SIM_ArenaBattle();

		if( dict.ContainsKey( "report" ) == true ) {
			Dictionary<string, object> report_dict = dict[ "report" ] as Dictionary<string, object>;

			// レポート情報
			SimReportListResponse.Parse( report_dict, out data.report );
		}

		// テロップパース
		ServerUtility.Parse_SIM_TelopData(dict, out data.telop);
	}
}

/// <summary>
/// 強襲戦 戦闘
/// </summary>
public class SimArenaRaidBattle
{
	public static ServerWebRequest callDelegate(  Boolean isTerminator, ServerWebRequest.ResponseDelegate dlgt
	                                            , long uniq_id, int cp_flag )
	{
		//----------------------------------------
		//	URLとヘッダーを作成
		//----------------------------------------
		String url  = ServerComWork.stBaseURL + "RaidArenaBattle.do";
		
		//----------------------------------------
		//	FORMを作る
		//----------------------------------------
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		// uniq_id is a long, and WWWForm.AddField has int and string overloads but none for long,
		// so the value is sent as its decimal text.
		form.AddField( "uniq_id", uniq_id.ToString() );
		// cp_flag is passed through as an int, without being limited to 0 or 1.
		form.AddField( "cp_flag", cp_flag );

		ServerWebRequest www = new ServerWebRequest( url,
		                                             				form,
		                                             				ServerComWork.hsHeader,
		                                             				dlgt,
		                                             				ServerConst.RESPONSE_TYPE.SimArenaRaidBattle,
		                                             				isTerminator
		                                           );
		return( www );
	}
}

/// <summary>
/// ディアブリのかけら 戦闘
/// </summary>
public class SimArenaDebrisRaidBattle
{
	public static ServerWebRequest callDelegate(  Boolean isTerminator, ServerWebRequest.ResponseDelegate dlgt
	                                            , long uniq_id, int cp_flag )
	{
		//----------------------------------------
		//	URLとヘッダーを作成
		//----------------------------------------
		String url  = ServerComWork.stBaseURL + "DebrisArenaBattle.do";
		
		//----------------------------------------
		//	FORMを作る
		//----------------------------------------
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		form.AddField( "uniq_id", uniq_id.ToString() );
		form.AddField( "cp_flag", cp_flag );

		ServerWebRequest www = new ServerWebRequest( url,
		                                             				form,
		                                             				ServerComWork.hsHeader,
											 						dlgt,
											 						ServerConst.RESPONSE_TYPE.SimArenaDebrisRaidBattle,
											 						isTerminator
		                                           );
		return( www );
	}
}

/// <summary>
/// 挑戦闘技場戦闘
/// </summary>
public class SimArenaExamBattle
{
	public static ServerWebRequest callDelegate(  Boolean isTerminator, ServerWebRequest.ResponseDelegate dlgt
	                                            , long uniq_id, int cp_flag )
	{
		//----------------------------------------
		//	URLとヘッダーを作成
		//----------------------------------------
		String url  = ServerComWork.stBaseURL + "ExamArenaBattle.do";
		
		//----------------------------------------
		//	FORMを作る
		//----------------------------------------
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		form.AddField( "uniq_id", uniq_id.ToString() );
		form.AddField( "cp_flag", cp_flag );

		ServerWebRequest www = new ServerWebRequest( url,
		                                             				form,
		                                             				ServerComWork.hsHeader,
											 						dlgt,
											 						ServerConst.RESPONSE_TYPE.SimArenaExamBattle,
											 						isTerminator
		                                           );
		return( www );
	}
}
/// <summary>
/// PVP用通信親クラス
/// </summary>
public class CNetArenaBattle : Shop.INetAccessRequest
{
	/// <summary>
	/// Read only on the rank and event paths in CreateRequest; free duels always send cp_flag 0.
	/// </summary>
	public bool					m_UserCP			=false;								// CPの使用有無
	/// <summary>
	/// Defaults to 1, which is the value sent if the caller leaves it unset.
	/// </summary>
	public int					m_ToUserID			=1;									// 対戦相手
	/// <summary>
	/// When the code is empty, a free duel targets m_ToUserID; any other value sends the code
	/// instead.
	/// </summary>
	public string				m_Code				=string.Empty;						// フリーデュエルコード
	public AppGlobal.ArenaTransition
								m_Transition		=AppGlobal.ArenaTransition.Free;	// 遷移時タイプ
	/// <summary>
	/// Created once with the object and reused; each Parse replaces its data.
	/// </summary>
	protected SimArenaBattleResponse m_Response		= new SimArenaBattleResponse();		// 返答データ

	///---------------------------------------------------------------------------------------------
	/// データ
	/// </summary>
	public SIM_ArenaBattle Data
	{
		// Null until Parse has run.
		get{ return m_Response.data; }
	}

	///---------------------------------------------------------------------------------------------
	/// 返答データ
	/// </summary>
	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	///---------------------------------------------------------------------------------------------
	/// リクエスト生成
	/// </summary>
	public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate _delegate )
	{
		// The checks run in order: Rank, then Event, and every other transition, including the
		// Free default, falls through to the free duel builders. For example, with the defaults
		// (Free, empty code, user 1) this calls callDelegateFree with user id 1. Every path passes
		// true as the terminator flag.
		if( m_Transition == AppGlobal.ArenaTransition.Rank )
		{
			// ランクマッチからの遷移
			return callDelegateRank(true, _delegate, m_ToUserID, m_UserCP);
		}
		else if( m_Transition == AppGlobal.ArenaTransition.Event )
		{
			// イベント闘技場からの遷移
			return callDelegateEvent(true, _delegate, m_ToUserID, m_UserCP );
		}
		else if( m_Code == string.Empty )
		{
			return callDelegateFree(true, _delegate, m_ToUserID);
		}
		else
		{
			return callDelegateFree(true, _delegate, m_Code);
		}
	}

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public override void Parse( Dictionary<string,object> _json )
	{
		// Parses through SimArenaBattleResponse whichever endpoint was called, since all four
		// builders tag the request with SimArenaBattle.
		m_Response.Parse( _json );
	}

	/// <summary>
	/// ランクマッチ
	/// </summary>
	public static ServerWebRequest callDelegateRank(  bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _to_user_id, bool _cp_flag )
	{
		//----------------------------------------
		//	FORMを作る
		//----------------------------------------
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		form.AddField( "to_user_id", _to_user_id );
		// Convert.ToInt32 on a bool gives 1 for true and 0 for false.
		form.AddField( "cp_flag", Convert.ToInt32( _cp_flag ) );

		// Rank and event battles differ only in the endpoint; their form fields and response type
		// are the same.
		String url  = ServerComWork.stBaseURL + "RankArenaBattle.do";
		return new ServerWebRequest( url, form, ServerComWork.hsHeader, _delegate, ServerConst.RESPONSE_TYPE.SimArenaBattle, _is_terminator );
	}

	/// <summary>
	/// イベント闘技場
	/// </summary>
	public static ServerWebRequest callDelegateEvent(  bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _to_user_id, bool _cp_flag )
	{
		//----------------------------------------
		//	FORMを作る
		//----------------------------------------
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		form.AddField( "to_user_id", _to_user_id );
		form.AddField( "cp_flag", Convert.ToInt32( _cp_flag ) );

		String url  = ServerComWork.stBaseURL + "ArenaBattle.do";
		return new ServerWebRequest( url, form, ServerComWork.hsHeader, _delegate, ServerConst.RESPONSE_TYPE.SimArenaBattle, _is_terminator );
	}

	/// <summary>
	/// フリーデュエル（ユーザーID）
	/// </summary>
	public static ServerWebRequest callDelegateFree( bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _to_user_id )
	{
        UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		// Both free duel builders send a fixed regulation_id of 2 and cp_flag 0. They differ only
		// in whether to_user_id or code is added.
		form.AddField( "regulation_id", 2 );
		form.AddField( "to_user_id", _to_user_id );
		form.AddField( "cp_flag", 0 );	// フリーデュエルはCP非対応

		String url  = ServerComWork.stBaseURL + "CommonArenaBattle.do";
		return new ServerWebRequest( url, form, ServerComWork.hsHeader, _delegate, ServerConst.RESPONSE_TYPE.SimArenaBattle, _is_terminator );
	}

	/// <summary>
	/// フリーデュエル（コード）
	/// </summary>
	public static ServerWebRequest callDelegateFree( bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, string _code )
	{
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		form.AddField( "regulation_id", 2 );
		// The code is sent as given; CreateRequest calls this overload only when m_Code is not
		// empty.
		form.AddField( "code", _code );
		form.AddField( "cp_flag", 0 );	// フリーデュエルはCP非対応

		String url  = ServerComWork.stBaseURL + "CommonArenaBattle.do";
		return new ServerWebRequest( url, form, ServerComWork.hsHeader, _delegate, ServerConst.RESPONSE_TYPE.SimArenaBattle, _is_terminator );
	}
};
/// <summary>
/// 闘技場デブリ一覧取得
/// </summary>
public class SimArenaDebrisRaidList
{
	///=====================================================================================================================
	/// 闘技場デブリ一覧取得API
	/// </summary>
	public static ServerWebRequest callDelegate(  Boolean isTerminator, ServerWebRequest.ResponseDelegate dlgt
	                                            , int page )
	{
		//----------------------------------------
		//	URLとヘッダーを作成
		//----------------------------------------
		String url  = ServerComWork.stBaseURL + "DebrisArenaDuelList.do";
		
		//----------------------------------------
		//	FORMを作る
		//----------------------------------------
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// The page is added only when it is positive, so 0 or a negative value sends no page field
		// at all.
		if( page > 0 )
		{
			form.AddField( "page", page );
		}

		ServerWebRequest www = new ServerWebRequest( url,
		                                             				form,
		                                             				ServerComWork.hsHeader,
											 						dlgt,
											 						ServerConst.RESPONSE_TYPE.SimArenaDebrisRaidList,
											 						isTerminator
		                                           );
		return( www );
	}
}
/// <summary>
/// 闘技場デブリ一覧取得データ型
/// </summary>
public class SIM_ArenaDebrisRaidList
{
	///=====================================================================================================================
	/// 闘技場探索モンスター情報
	/// </summary>
	public class SIM_DebrisRaidMonster
	{
		///=====================================================================================================================
		/// 貢献者リスト
		/// </summary>
		public class SIM_Contributer
		{
			public int    rank;		// ランク
			public string user;		// ユーザー
			/// <summary>
			/// The contributor Parse reads this through Convert.ToInt32, so the incoming value must
			/// fit in an int before it is widened.
			/// </summary>
			public long   num;		// 与ダメージ
		}

		/// <summary>
		/// These initial zeros matter only before parsing, because the monster Parse assigns all
		/// sixteen scalar fields from required keys.
		/// </summary>
		public long   uniq_id		= 0;		// ユニークID
		public int    boss_id		= 0;		// ボスモンスターID
		public string boss_name;		// 探索モンスター名
		public int    level			= 0;		// レベル
		public int    type			= 0;		// ボスタイプ
		public int    is_debris		= 0;		// 0:非表示 1:表示
		public int    atk_num		= 0;		// 攻撃回数
		public int    atk_num_all	= 0;		// 全体攻撃回数
		public int    monster_num	= 0;		// 残りHP
		public int    monster_total	= 0;		// 最大HP
		public int    next_cp		= 0;		// ターンCP
		public int	  cp_atk_num	= 0;		// ターンCP中に使用された攻撃回数
		public string discovery_user;		// 発見者
		public string feature;		// 特徴
		public long   time_limit	= 0;		// 討伐制限時間
		public string	contribute_title;	// 報酬受取タイトル

		/// <summary>
		/// Null when the monster entry has no "contributions" key.
		/// </summary>
		public SIM_Contributer[]  contributions;	// 貢献度一覧
	};

    /// <summary>
    /// Stored as a raw int here, while the duel lists convert the same "is_regist" key to a bool.
    /// </summary>
    public int     is_regist;      // エントリー済
    /// <summary>
    /// The main Parse assigns all twelve scalar fields from required keys, so these initial values
    /// matter only before parsing.
    /// </summary>
    public long    reload_tm   = 0;      // 更新時間
    public int     page        = 0;      // ページ
    public int     page_max;      // 最大ページ数
    public int     remain;      // 残り戦闘可能回数
    public int     cp          = 0;      // 現在CP
    public int     cp_cost     = 0;      // 必要CP
    public int     cp_remain   = 0;      // 残りCP
    public int     debris_point= 0;      // 貢献ポイント
    public int     debris_on   = 0;      // 0:賞品受取不可 1:賞品受取可
    public string  recover_tm;   // 回復時間
    public long    server_tm   = 0;      // 現在のサーバ時間（search用）

    /// <summary>
    /// Null when the reply has no "debris_monsters" key.
    /// </summary>
    public SIM_DebrisRaidMonster[] debris_monsters; // 探索モンスター
    /// <summary>
    /// Filled from the "debris_list" key through SIM_Arena.SIM_DebrisInfo.Parse, and null when that
    /// key is absent.
    /// </summary>
    public SIM_Arena.SIM_DebrisInfo[] boss_list;     // ディアブリのかけら一覧
}
/// <summary>
/// 闘技場デブリ一覧取得レスポンス
/// </summary>
public class SimArenaDebrisRaidListResponse : CIResponse
{
	public SIM_ArenaDebrisRaidList data;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SimArenaDebrisRaidListResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	///---------------------------------------------------------------------------------------------
	/// 貢献データパース
	/// </summary>
    public void Parse( Dictionary<string, object> dict, out SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster.SIM_Contributer contributer )
	{
		// Creates a fresh contributor on each call. The rank, user and num keys are all read by
		// indexer, so each one must be present.
		contributer = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster.SIM_Contributer();

        contributer.rank    = System.Convert.ToInt32(dict["rank"]);
        contributer.user    = System.Convert.ToString(dict["user"]);
        contributer.num	    = System.Convert.ToInt32(dict["num"]);
	}
	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
    public void Parse( Dictionary<string, object> dict, out SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster monster )
	{
		// Every scalar key is read by indexer, so a missing one throws KeyNotFoundException; only
		// contributions is optional.
		monster = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster();

        monster.uniq_id			= System.Convert.ToInt64(dict["uniq_id"]);
        monster.boss_id			= System.Convert.ToInt32(dict["boss_id"]);
        monster.boss_name		= System.Convert.ToString(dict["boss_name"]);
        monster.level			= System.Convert.ToInt32(dict["level"]);
        monster.type			= System.Convert.ToInt32(dict["type"]);
        monster.is_debris		= System.Convert.ToInt32(dict["is_debris"]);
        monster.atk_num			= System.Convert.ToInt32(dict["atk_num"]);
        monster.atk_num_all		= System.Convert.ToInt32(dict["atk_num_all"]);
        monster.monster_num		= System.Convert.ToInt32(dict["monster_num"]);
        monster.monster_total	= System.Convert.ToInt32(dict["monster_total"]);
        monster.discovery_user	= System.Convert.ToString(dict["discovery_user"]);
        monster.feature			= System.Convert.ToString(dict["feature"]);
        monster.contribute_title= System.Convert.ToString(dict["contribute_title"]);
        monster.time_limit		= System.Convert.ToInt64(dict["time_limit"]);
		monster.next_cp         = System.Convert.ToInt32(dict["next_cp"]);
		monster.cp_atk_num      = System.Convert.ToInt32(dict["cp_atk_num"]);
		if( dict.ContainsKey( "contributions" ) == true ) 
		{
			List<object> list = dict["contributions"] as List<object>;

			// The array is sized from the list with one slot per contributor, and each slot is
			// filled in place through the out overload.
			monster.contributions = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster.SIM_Contributer[ list.Count ];

			for(int cnt=0; cnt<list.Count; cnt++ ) {
				Dictionary<string, object> dict_cont = list[ cnt ] as Dictionary<string, object>;
				Parse( dict_cont, out monster.contributions[ cnt ] );
			}
		}
	}

	///---------------------------------------------------------------------------------------------
	/// メインデータパース
	/// </summary>
	public void Parse( Dictionary<string,object> dict )
	{
		// Creates a new object on each call; debris_monsters and boss_list stay null when their
		// keys are missing.
		data = new SIM_ArenaDebrisRaidList();
		
		data.is_regist   = System.Convert.ToInt32(dict["is_regist"]);
		data.reload_tm   = System.Convert.ToInt64(dict["reload_tm"]);
		data.page        = System.Convert.ToInt32(dict["page"]);
		data.page_max    = System.Convert.ToInt32(dict["page_max"]);
		data.remain      = System.Convert.ToInt32(dict["remain"]);
		data.cp          = System.Convert.ToInt32(dict["cp"]);
		data.cp_cost     = System.Convert.ToInt32(dict["cp_cost"]);
		data.cp_remain   = System.Convert.ToInt32(dict["cp_remain"]);
		data.debris_point= System.Convert.ToInt32(dict["debris_point"]);
		data.debris_on   = System.Convert.ToInt32(dict["debris_on"]);
		data.recover_tm  = System.Convert.ToString(dict["recover_tm"]);
		data.server_tm   = System.Convert.ToInt64(dict["server_tm"]);
		if( dict.ContainsKey( "debris_monsters" ) == true ) 
		{
			List<object> list = dict["debris_monsters"] as List<object>;

			data.debris_monsters = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster[ list.Count ];

			for(int cnt=0; cnt<list.Count; cnt++ ) {
				Dictionary<string, object> dict_mon = list[ cnt ] as Dictionary<string, object>;
				// Each monster entry goes to the monster overload, which in turn fills its
				// contributors through the contributor overload.
				Parse( dict_mon, out data.debris_monsters[ cnt ] );
			}
		}

		
		// ディアブリのかけら一覧
		if( dict.ContainsKey( "debris_list" ) == true ) 
		{
			// Repeats the key check that SIM_DebrisInfo.Parse also makes, so when the key is
			// absent boss_list keeps its null default.
			data.boss_list = SIM_Arena.SIM_DebrisInfo.Parse(dict, "debris_list");
		}
	}
};
/// <summary>
/// 闘技場デュエルモンスター情報
/// </summary>
public class SIM_ArenaDuelMonster
{
	/// <summary>
	/// 戦闘結果
	/// </summary>
	public enum BATTLE_RESULT
	{
		/// <summary>
		/// NONE is 0, VICTORY 1, DEFEAT 2 and DRAW 3; the event monster casts the server's int
		/// straight to this type.
		/// </summary>
		NONE  = 0,	// 無し
		VICTORY,	// 勝利
		DEFEAT,		// 敗北
		DRAW,		// 引分
	}

	/// <summary>
	/// 前回のランクとの比較
	/// </summary>
	public enum GRADE
	{
		DOWN  = 0,	// ダウン
		EQUAL,		// 前回のまま
		UP,			// アップ
		/// <summary>
		/// NONE is an alias of EQUAL, so both equal 1, and a parsed 1 compares equal to either
		/// name.
		/// </summary>
		NONE = EQUAL,	// 変化なし
	}

	public int user_id;					// ユーザーID
	public int commander_id;			// 隊長

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public virtual void Parse(Dictionary<string,object> _json)
	{
		// Every monster type needs both keys, since each subclass calls this base Parse first.
		user_id = System.Convert.ToInt32( _json["user_id"] );
		commander_id = System.Convert.ToInt32( _json["commander_id"] );
	}
}

/// <summary>
/// 闘技場ランクマッチモンスター情報
/// </summary>
public class SIM_ArenaRankMonster : SIM_ArenaDuelMonster
{
	/// <summary>
	/// 対戦フラグ
	/// </summary>
	public enum IS_DUEL
	{
		/// <summary>
		/// NG is 0, OK is 1 and MYSELF is -1. The cast in Parse does not reject other numbers,
		/// which stay as unnamed values.
		/// </summary>
		NG = 0,	// 対戦不可
		OK,		// 対戦可能
		MYSELF = -1,// 自分自身
	}

	public IS_DUEL is_duel;				// 対戦可能フラグ
	public int rank_num;				// ランク
	public int score;					// スコア
	public string rank_msg;				// ランク理由

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public override void Parse(Dictionary<string,object> _json)
	{
		// Base fields are read first, then the rank-specific ones; all four of these keys are
		// required.
		base.Parse( _json );

		is_duel = (IS_DUEL)System.Convert.ToInt32( _json["is_duel"] );
		rank_num = System.Convert.ToInt32( _json["rank_num"] );
		score = System.Convert.ToInt32( _json["score"] );
		rank_msg = System.Convert.ToString( _json["rank_msg"] );
	}
};

/// <summary>
/// 闘技場イベント対戦モンスター情報
/// </summary>
public class SIM_ArenaEventMonster : SIM_ArenaDuelMonster
{
	public BATTLE_RESULT result;		// 対戦結果
	public GRADE rank;					// ランク増減
	public int rank_num;				// ランク
	public string custom1;				// スコア(中央)
	public string custom2;				// 履歴(赤文字)

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public override void Parse(Dictionary<string,object> _json)
	{
		base.Parse( _json );

		// Ints are cast straight to BATTLE_RESULT and GRADE. For example, 2 becomes DEFEAT for
		// result and UP for rank.
		result = (BATTLE_RESULT)System.Convert.ToInt32( _json["result"] );
		rank = (GRADE)System.Convert.ToInt32( _json["rank"] );
		rank_num = System.Convert.ToInt32( _json["rank_num"] );
		user_id = System.Convert.ToInt32( _json["user_id"] );
		custom1 = System.Convert.ToString( _json["custom1"] );
		custom2 = System.Convert.ToString( _json["custom2"] );
	}
};

/// <summary>
/// 闘技場フリーデュエルモンスター情報
/// </summary>
public class SIM_ArenaFreeMonster : SIM_ArenaDuelMonster
{
	public int score;					// スコア
	public string rank;					// ランク

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public override void Parse(Dictionary<string,object> _json)
	{
		base.Parse( _json );

		// Here "rank" is read as a string, whereas the event monster casts its "rank" to GRADE.
		score = System.Convert.ToInt32( _json["score"] );
		rank = System.Convert.ToString( _json["rank"] );
	}
};

/// <summary>
/// 闘技場デュエル一覧取得データ型
/// </summary>
public class SIM_ArenaDuelList<MONSTER_LIST> where MONSTER_LIST : SIM_ArenaDuelMonster, new()
{
	public bool is_regist;			// エントリー済
	public int remain;				// 残り戦闘可能回数
	public string recover_tm;		// 回復時間
	public MONSTER_LIST[] duel_monsters;	// デュエルモンスター情報

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public virtual void Parse(Dictionary<string,object> _json)
	{
		// Any nonzero is_regist counts as registered.
		is_regist = System.Convert.ToInt32( _json["is_regist"] ) != 0;
		remain    = System.Convert.ToInt32( _json["remain"] );
		// recover_tm is the only scalar here read through ServerUtility with a default; is_regist
		// and remain are required by the indexer.
		recover_tm = ServerUtility.ToString(_json, "recover_tm", "仮" );

		// Without "duel_monsters" the array is empty, never null, so callers can loop over it
		// without a null check.
		if(_json.ContainsKey("duel_monsters"))
		{
			List<object> monsters = _json["duel_monsters"] as List<object>;
			duel_monsters = new MONSTER_LIST[ monsters.Count ];
			for( int i = 0; i < duel_monsters.Length; ++i )
			{
				// The new() constraint lets this create the concrete monster type. The virtual
				// Parse then runs that type's override, which reads the base fields first.
				duel_monsters[ i ] = new MONSTER_LIST();
				// パース
				duel_monsters[ i ].Parse( monsters[ i ] as Dictionary<string, object> );
			}
		}
		else
		{
			duel_monsters = new MONSTER_LIST[0];
		}
	}
}

/// <summary>
/// ランクマッチ情報
/// </summary>
public class SIM_ArenaRankList : SIM_ArenaDuelList<SIM_ArenaRankMonster>
{
	public int point;			// マッチポイント
	public int cp_cost;			// 必要CP
	public int cp;				// 現在CP
	public string rank;			// 現在のランク名
	public string interval_msg; // 中間メッセージ
	public string entry_msg;	// エントリーメッセージ

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public override void Parse(Dictionary<string,object> _json)
	{
		// The base fields and the monster array are parsed before the rank-list fields.
		base.Parse( _json );

		point = System.Convert.ToInt32( _json["point"] );
		cp_cost = System.Convert.ToInt32( _json["cp_cost"] );
		cp = System.Convert.ToInt32( _json["cp"] );
		rank = System.Convert.ToString( _json["rank"] );
		entry_msg = System.Convert.ToString( _json["entry_msg"] );
		// interval_msg is read only when is_interval_msg is nonzero. Otherwise it is set to empty,
		// and the "interval_msg" key need not exist.
		if( System.Convert.ToInt32( _json[ "is_interval_msg" ] ) != 0 )
		{
			interval_msg = System.Convert.ToString( _json["interval_msg"] );
		}
		else
		{
			interval_msg = string.Empty;
		}
	}
}

/// <summary>
/// ページ付きデュエル一覧情報
/// </summary>
public class SIM_ArenaPageList<MONSTER_LIST> : SIM_ArenaDuelList<MONSTER_LIST> where MONSTER_LIST : SIM_ArenaDuelMonster, new()
{
	public int page;				// ページ数
	public int page_max;			// 最大ページ数
	public long server_tm;			// 現在のサーバ時間（search用）
	public long reload_tm;			// 更新時間

	///---------------------------------------------------------------------------------------------
	/// パース
	/// </summary>
	public override void Parse(Dictionary<string,object> _json)
	{
		// The base list fields come first, then the four paging keys, each of which is required.
		base.Parse( _json );

		page = System.Convert.ToInt32( _json["page"] );
		page_max = System.Convert.ToInt32( _json["page_max"] );
		server_tm = System.Convert.ToInt64( _json["server_tm"] );
		reload_tm = System.Convert.ToInt64( _json["reload_tm"] );
	}
}
