/*
 * Builds ranking requests for the game server and turns the JSON replies into a SIM_Ranking. The
 * static Mode, Nation and viewtype are shared settings that callers set first. callDelegate then
 * picks the action path from Mode, unless force_mode overrides it, and fills the form from Nation
 * and viewtype. Parse reads the common header fields and then, by the reply's type, fills exactly
 * one of the typed ranking arrays. CRankingPrefetch wraps this for a prefetch step, choosing Mode
 * from the arena transition and keeping the last result in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//----------------------------------------------------------------------------
/*!
@brief	ランキング系通信関数
*/
//----------------------------------------------------------------------------
public class RankingNetAccessScript {
	public static string parsekey = string.Empty;
	/// <summary>
	/// Selects the server action in getActionName. ARENA has no branch of its own and reaches the
	/// final ArenaRanking.do return, while TOTAL and TOTAL_LAST name the same action.
	/// </summary>
	public enum MODE {
		NORMAL = 0,
		ARENA,
		RAID,
		RANK,
		TOTAL,
		TOTAL_LAST,
	}
	/// <summary>
	/// Static, so one value is shared by every caller until it is set again; CRankingPrefetch.Call
	/// overwrites it on each call.
	/// </summary>
	protected static MODE m_Mode;
	public static MODE Mode { get { return m_Mode; } set{ m_Mode = value; } }

	/* ナショナルモード */
	public enum NATION_MODE {
		ALL=0,
		NATION,
	};
	/// <summary>
	/// Sent as nation_type 0 for ALL and 1 for NATION, and only when getForm receives a type of 0
	/// or more.
	/// </summary>
	protected static NATION_MODE m_Nation;
	public static NATION_MODE Nation { get { return m_Nation; } set{ m_Nation = value; } }

	/* viewtypeの値: 今回の結果 / 前回の結果 */
	public enum VIEW_TYPE {
		viewcurrent = 0,
		viewlast,
	};

	// リストのタイプ(0==エリート1, 1==エリート2…) ※このタイプはエリートのみ
	protected static int m_viewtype = 0;
	public static int viewtype{ get { return m_viewtype; } set{ m_viewtype = value; } }


	/*!
	@brief	通信レスポンス返却用クラス
			継承して返却データを保持してください
	*/
	public class RankingResponse : CIResponse
	{
		public SIM_Ranking	m_data;

		public RankingResponse()
		{
			res_code = 0;
			error = string.Empty;
			m_data = new SIM_Ranking();
		}
	};

	/**  ランキング情報取得コールバック関数指定版
	@brief	ランキングデータを取得
	@param	isTerminator
		@li	true		最後にリクエストしたデータ以外を破棄
		@li	false		リクエストしたデータをすべて保持
	@param	dlgt		通信結果を返却する関数
	@retval	true		正常終了
	@retval	false		失敗
	*/
	public static ServerWebRequest callDelegate(
				bool isTerminator,
				ServerWebRequest.ResponseDelegate dlgt
	){
		// Uses the Mode-based URL and an empty form, with no error delegate, and returns the built
		// request to the caller.
		string		 url;
		WWWForm		 form;
		
		url = getURL();
		form = getForm();

		ServerWebRequest request = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, 
														ServerConst.RESPONSE_TYPE.SimRankingList, isTerminator );

		return request;
	}

	/// <summary>
	/// Same as the first overload, but also passes an error delegate to the request.
	/// </summary>
	public static ServerWebRequest callDelegate(
				bool isTerminator,
				ServerWebRequest.ResponseDelegate dlgt,
				ServerWebRequest.ErrorDelegate edlgt
	){
		string		 url;
		WWWForm		 form;
		
		url = getURL();
		form = getForm();

		ServerWebRequest request = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimRankingList, isTerminator, edlgt );

		return request;
	}
	/// <summary>
	/// A force_mode of 1 to 4 fixes the action regardless of Mode, and type, page and name go into
	/// the form; with the default force_mode the URL still follows Mode.
	/// </summary>
	public static ServerWebRequest callDelegate(
				bool isTerminator,
				ServerWebRequest.ResponseDelegate dlgt,
				ServerWebRequest.ErrorDelegate edlgt,
				int type,
				int page,
				string name = "",
				int force_mode = -1
	){
		string		 url;
		WWWForm		 form;
		
		url = getURL( force_mode );
		form = getForm( type, page, name );
		ServerWebRequest request = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimRankingList, isTerminator, edlgt );

		return request;
	}


	/// <summary>
	/// Maps Mode to the action path by checking each mode in turn; for example RAID gives
	/// RaidArenaRanking.do, and ARENA, which matches none of the checks, gives ArenaRanking.do.
	/// </summary>
	protected static string getActionName()
	{
		if (Mode == RankingNetAccessScript.MODE.NORMAL)
		{
			return "Ranking.do";
		}
		else if (Mode == RankingNetAccessScript.MODE.RAID)
		{
			return "RaidArenaRanking.do";
		}
		else if (Mode == RankingNetAccessScript.MODE.RANK)
		{
			return "RankArenaRanking.do";
		}
		else if (Mode == RankingNetAccessScript.MODE.TOTAL)
		{
			return "RankArenaTotalRanking.do";
		}
		else if (Mode == RankingNetAccessScript.MODE.TOTAL_LAST)
		{
			return "RankArenaTotalRanking.do";
		}
		return "ArenaRanking.do";
	}
	/// <summary>
	/// A force_mode of 1 to 4 picks a fixed action; any other value, such as the default -1 or 0,
	/// falls back to getActionName and so to Mode. For example force_mode 3 gives the base URL plus
	/// RankArenaRanking.do even when Mode is RAID.
	/// </summary>
	protected static string getURL( int force_mode=-1 )
	{
		string url;

		switch( force_mode )
		{
			case 1:
			{
				url = ServerComWork.stBaseURL + "ArenaRanking.do";
			}
			break;
			case 2:
			{
				url = ServerComWork.stBaseURL + "RaidArenaRanking.do";
			}
			break;
			case 3:
			{
				url = ServerComWork.stBaseURL + "RankArenaRanking.do";
			}
			break;
			case 4:
			{
				url = ServerComWork.stBaseURL + "RankArenaTotalRanking.do";
			}
			break;
			default:
			{
				url = ServerComWork.stBaseURL + getActionName();
			}
			break;
		}
		return url;
	}
	/// <summary>
	/// Requests sent through the first two callDelegate overloads carry no form fields at all.
	/// </summary>
	protected static WWWForm getForm()
	{
		WWWForm form = new WWWForm();
		return (form);
	}
	/// <summary>
	/// A negative type yields an empty form, so page, name and nation_type are dropped too.
	/// Example: type 15, page 2, an empty name and Nation set to NATION give page=2, nation_type=1
	/// and viewtype, but no type field.
	/// </summary>
	protected static WWWForm getForm( int type, int page, string name )
	{
		WWWForm form = new WWWForm();

		if ( type >= 0 )
		{
			// イベントはタイプをいっしょくたにしているので無視
			if ( type != 14 && type != 15 && type != 16 )
			{
				form.AddField( "type", type.ToString() );
			}

			// Pages below 1 are not sent.
			if ( page >= 1 )
			{
				form.AddField( "page", page );
			}
			if ( name != string.Empty )
			{
				form.AddField( "name", name );
			}

			int nation_type = 0;

			switch( Nation )
			{
			// Any Nation value other than NATION is sent as 0.
			default:
			case NATION_MODE.ALL:
				nation_type = 0;
				break;
			case NATION_MODE.NATION:
				nation_type = 1;
				break;
			}

			form.AddField( "nation_type", nation_type );

			if( type == 15 || type == 16 )
			{
				// ナショナルリーグ時viewtype指定
				form.AddField( "viewtype", m_viewtype );
			}

		}
		return(form);
	}

	/// <summary>
	/// Any exception while parsing, such as bad JSON, a missing required key or a value Convert
	/// cannot handle, is caught and turned into res_code 1 with the generic unknown-error message.
	/// When CheckResultCode returns nonzero, the fields are not parsed and m_data keeps its empty
	/// SIM_Ranking.
	/// </summary>
	public static void Parse( string jstr, RankingResponse resp )
	{
		try
		{
			ServerSimpleJSON js = new ServerSimpleJSON(jstr, true);
			Dictionary<string, object> dict = js.parse();
			if ( ServerUtility.CheckResultCode( dict, resp ) != 0 )
			{
				return;
			}
			parseField( dict, resp );
		}
		catch( Exception )
		{
			resp.res_code = 1;
			resp.error = ServerConst.GetUnknownErrorMessage();
			return;
		}
		return;
	}
	/// <summary>
	/// Unlike the string overload, this has no try block and checks no result code, so a missing
	/// key or a bad value throws to the caller.
	/// </summary>
	public static void Parse( Dictionary<string, object> dict, RankingResponse resp ) {
		parseField( dict, resp );
	}
	/// <summary>
	/// Every key here is required, and indexing a missing one throws KeyNotFoundException. The out
	/// parameter lets the caller fill an array slot directly.
	/// </summary>
	protected static void parseField( Dictionary<string, object> dict, out SIM_RankingEvent _event ) {
		_event					= new SIM_RankingEvent();
		_event.type				= System.Convert.ToInt32( dict["type"] );
		_event.event_name		= System.Convert.ToString( dict["event_name"] );
		_event.tab_name			= System.Convert.ToString( dict["tab_name"] );
		_event.caption_name		= System.Convert.ToString( dict["caption_name"] );
		_event.score_caption	= System.Convert.ToString( dict["score_caption"] );
		_event.caption_1		= System.Convert.ToString( dict["caption_1"] );
		_event.caption_2		= System.Convert.ToString( dict["caption_2"] );
		_event.caption_3		= System.Convert.ToString( dict["caption_3"] );
	}
	/// <summary>
	/// The header keys read unconditionally are required; is_event, event and my_nation are
	/// optional and default to 0, no array and 0.
	/// </summary>
	protected static void parseField( Dictionary<string, object> dict, RankingResponse resp ) {
		resp.m_data.ranking_common					= new SIM_RankingCommon();
		SIM_RankingCommon src						= resp.m_data.ranking_common;
		src.blink_cursor_line						= System.Convert.ToInt32( dict["blink_cursor_line"] );
		src.page									= System.Convert.ToInt32( dict["page"] );
		src.str_tm									= System.Convert.ToString( dict["str_tm"] );
		src.name									= System.Convert.ToString( dict["name"] );
		src.res_code								= System.Convert.ToInt32( dict["res_code"] );
		src.page_max								= System.Convert.ToInt32( dict["page_max"] );
		src.type									= System.Convert.ToInt32( dict["type"] );
		src.is_event								= dict.ContainsKey( "is_event" ) ? System.Convert.ToInt32( dict["is_event"] ) : 0;
		// Event captions are read only when is_event is exactly 1, and then all five keys must be
		// present.
		if ( src.is_event == 1 ) {
			src.tab_name							= System.Convert.ToString( dict["tab_name"] );
			src.score_caption						= System.Convert.ToString( dict["score_caption"] );
			src.caption_1							= System.Convert.ToString( dict["caption_1"] );
			src.caption_2							= System.Convert.ToString( dict["caption_2"] );
			src.caption_3							= System.Convert.ToString( dict["caption_3"] );
		}
		// The as cast gives null when event is absent or is not a list, and then src._event is not
		// set here; each list element must be an object for its fields to parse.
		List<object> _event_list = dict.ContainsKey( "event" ) ? dict["event"] as List<object> : null;
		if ( _event_list != null ) {
			src._event = new SIM_RankingEvent[_event_list.Count];
			for ( int i=0; i<_event_list.Count; ++i ) {
				parseField( _event_list[i] as Dictionary<string, object>, out src._event[i] );
			}
		}
		src.my_nation								= dict.ContainsKey( "my_nation" ) ? System.Convert.ToInt32( dict["my_nation"] ) : 0;

		// ranking is required and must be a list; an empty list gives zero-length arrays.
		List<object> l								= dict["ranking"] as List<object>;
		int length									= l.Count;
		// The header type picks which array of m_data is filled. Only one branch runs, so the
		// other arrays are not touched here, and any type not matched below is parsed as event
		// data.
		if (resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.ALLIANCE) {	// アライアンスデータ
			resp.m_data.ranking_alliance			= new SIM_RankingTypeAllianceData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_alliance[i]		= new SIM_RankingTypeAllianceData();
				parseField( e, resp.m_data.ranking_alliance[i] );
			}
		} else if (resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.POWER ||
				   resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.KILL ||
				   resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.FC) {	// 個人データ
			resp.m_data.ranking_personal			= new SIM_RankingTypePersonalData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_personal[i]		= new SIM_RankingTypePersonalData();
				parseField( e, resp.m_data.ranking_personal[i] );
			}
		} else if (resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.DEFEAT) {
			resp.m_data.ranking_defeat				= new SIM_RankingTypePersonalDefeatData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_defeat[i]		= new SIM_RankingTypePersonalDefeatData();
				parseField( e, resp.m_data.ranking_defeat[i] );
			}
		} else if (resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.NATION) {
			resp.m_data.ranking_nation				= new SIM_RankingTypeNationData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_nation[i]		= new SIM_RankingTypeNationData();
				parseField( e, resp.m_data.ranking_nation[i] );
			}
		}else if( resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.ARENA		// アリーナデータ
				||resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.ARENA_STOCK ) {
			resp.m_data.ranking_arena				= new SIM_RankingTypeArenaData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_arena[i]		= new SIM_RankingTypeArenaData();
				parseField( e, resp.m_data.ranking_arena[i] );
			}
		}
		else if (resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.RAID		// 襲撃データ
			  || resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.RAID_REINFORCEMENT) {		// 功績データ
			// RAID and RAID_REINFORCEMENT rows land in the same ranking_raid array.
			resp.m_data.ranking_raid = new SIM_RankingTypeRaidData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_raid[i]		= new SIM_RankingTypeRaidData();
				parseField( e, resp.m_data.ranking_raid[i] );
			}
		}
		else if( resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.RANK_ARENA // 騎士団ランキング
			) {
			// The three arena rank types share one element type but use separate arrays:
			// RANK_ARENA fills ranking_arena_rank, RANK_ARENA_TOTAL fills ranking_arena_total and
			// RANK_ARENA_TOTAL_LAST fills ranking_arena_last.
			resp.m_data.ranking_arena_rank				= new SIM_RankingTypeArenaRankData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_arena_rank[i]		= new SIM_RankingTypeArenaRankData();
				parseField( e, resp.m_data.ranking_arena_rank[i] );
			}
		}
		else if (resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.RANK_ARENA_TOTAL ) {// 年間ランキング
			resp.m_data.ranking_arena_total						= new SIM_RankingTypeArenaRankData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_arena_total[i]		= new SIM_RankingTypeArenaRankData();
				parseField( e, resp.m_data.ranking_arena_total[i] );
			}
		}
		else if (resp.m_data.ranking_common.type == (int)SIM_RankingCommon.RANKINGTYPE.RANK_ARENA_TOTAL_LAST ) {// 年間ランキング前年度
			resp.m_data.ranking_arena_last						= new SIM_RankingTypeArenaRankData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_arena_last[i]		= new SIM_RankingTypeArenaRankData();
				parseField( e, resp.m_data.ranking_arena_last[i] );
			}
		}
		else {																	// イベントデータ
			// This fallback runs for every type value the branches above do not match, including
			// unknown ones, and parses them with the event field rules.
			resp.m_data.ranking_event				= new SIM_RankingTypeEventData[length];
			for( int i=0 ; i<length ; ++i ){
				Dictionary<string, object> e		= l[i] as Dictionary<string, object>;
				resp.m_data.ranking_event[i]		= new SIM_RankingTypeEventData();
				parseField( e, resp.m_data.ranking_event[i] );
			}
		}
	}
	/// <summary>
	/// All eleven keys are required; score is read as a 64-bit value, and type and nation drive the
	/// badge and flag in RankingListItemScript.
	/// </summary>
	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypeAllianceData dst ) {
		dst.id											= System.Convert.ToInt32( src["id"] );
		dst.rank											= System.Convert.ToInt32( src["rank"] );
		dst.group_num									= System.Convert.ToInt32( src["group_num"] );
		dst.level										= System.Convert.ToInt32( src["level"] );
		dst.dungeon_num									= System.Convert.ToInt32( src["dungeon_num"] );
		dst.name										= System.Convert.ToString( src["name"] );
		dst.score										= System.Convert.ToInt64( src["score"] );
		dst.recruit_flg									= System.Convert.ToInt32( src["recruit_flg"] );
		dst.member_num									= System.Convert.ToInt32( src["member_num"] );
		dst.type										= System.Convert.ToInt32( src["type"] );
		dst.nation										= System.Convert.ToInt32( src["nation"] );
	}

	/// <summary>
	/// All ten keys are required; total, defense and attack are read as 64-bit values and are
	/// clipped only at display time by RankingPersonalListItemScript.
	/// </summary>
	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypePersonalData dst ) {
		dst.population							= System.Convert.ToInt32( src["population"] );
		dst.total								= System.Convert.ToInt64( src["total"] );
		dst.id									= System.Convert.ToInt32( src["id"] );
		dst.defense								= System.Convert.ToInt64( src["defense"] );
		dst.rank									= System.Convert.ToInt32( src["rank"] );
		dst.name									= System.Convert.ToString( src["name"] );
		dst.attack								= System.Convert.ToInt64( src["attack"] );
		dst.arena_award_grade					= System.Convert.ToInt32( src["arena_award_grade"] );
		dst.type									= System.Convert.ToInt32( src["type"] );
		dst.nation									= System.Convert.ToInt32( src["nation"] );
	}

	/// <summary>
	/// All seven keys are required; id is the value RankingNationListItemScript passes to the flag.
	/// </summary>
	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypeNationData dst ) {
		dst.type								= System.Convert.ToInt32( src["type"] );
		dst.rank								= System.Convert.ToInt32( src["rank"] );
		dst.id									= System.Convert.ToInt32( src["id"] );
		dst.name								= System.Convert.ToString( src["name"] );
		dst.score								= System.Convert.ToInt64( src["score"] );
		dst.player_num							= System.Convert.ToInt32( src["player_num"] );
		dst.alliance_num						= System.Convert.ToInt32( src["alliance_num"] );
	}

	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypePersonalDefeatData dst ) {
	}

	/// <summary>
	/// rank, id, name, type and nation are required. Absent optional keys get fallbacks: -1 for
	/// score, value_1 and value_2, and 0 for value_3 and arena_award_grade.
	/// </summary>
	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypeEventData dst ) {
		dst.rank											= System.Convert.ToInt32( src["rank"] );
		dst.id											= System.Convert.ToInt32( src["id"] );
		dst.name											= System.Convert.ToString( src["name"] );
		dst.score										= src.ContainsKey("score") ? System.Convert.ToInt64( src["score"] ) : -1;
		dst.value_1										= src.ContainsKey("value_1") ? System.Convert.ToInt32( src["value_1"] ) : -1;
		dst.value_2										= src.ContainsKey("value_2") ? System.Convert.ToInt32( src["value_2"] ) : -1;
		dst.value_3										= src.ContainsKey("value_3") ? System.Convert.ToInt32( src["value_3"] ) : 0;
		dst.arena_award_grade							= src.ContainsKey("arena_award_grade") ? System.Convert.ToInt32( src["arena_award_grade"] ) : 0;
		dst.type											= System.Convert.ToInt32( src["type"] );
		dst.nation										= System.Convert.ToInt32( src["nation"] );
	}

	/// <summary>
	/// All seven keys are required, and duel_point is read as a 64-bit value.
	/// </summary>
	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypeArenaData dst ) {
		dst.rank										= System.Convert.ToInt32( src["rank"] );
		dst.id											= System.Convert.ToInt32( src["id"] );
		dst.name										= System.Convert.ToString( src["name"] );
		dst.duel_point									= System.Convert.ToInt64( src["duel_point"] );	
		dst.rank_last_week								= System.Convert.ToInt32( src["rank_last_week"] );
		dst.rank_max									= System.Convert.ToInt32( src["rank_max"] );
		dst.win_max										= System.Convert.ToInt32( src["win_max"] );
	}

	/// <summary>
	/// The server key raid_score is stored in raid_point; the other keys keep their own names.
	/// </summary>
	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypeRaidData dst ) 
	{
		dst.rank	= System.Convert.ToInt32( src["rank"] );
		dst.id		= System.Convert.ToInt32( src["id"] );
		dst.name	= System.Convert.ToString( src["name"] );
		dst.raid_point = System.Convert.ToInt64( src["raid_score"] );	
		dst.rank_last_week	= System.Convert.ToInt32( src["rank_last_week"] );
		dst.rank_max		= System.Convert.ToInt32( src["rank_max"] );
		dst.win_max			= System.Convert.ToInt32( src["win_max"] );
	}

	/// <summary>
	/// rank_id and rank_id_best are kept as strings, and RankingRankListItemScript shows them as
	/// given.
	/// </summary>
	protected static void parseField( Dictionary<string, object> src, SIM_RankingTypeArenaRankData dst ) {
		dst.rank = System.Convert.ToInt32( src["rank"] );
		dst.id = System.Convert.ToInt32( src["id"] );
		dst.name = System.Convert.ToString( src["name"] );
		dst.duel_score = System.Convert.ToInt64( src["duel_score"] );
		dst.rank_last_week = System.Convert.ToInt32( src["rank_last_week"] );
		dst.rank_id = System.Convert.ToString( src["rank_id"] );
		dst.rank_id_best = System.Convert.ToString( src["rank_id_best"] );
	}
};


/*-----------------------------------------------------------------------------

	log_login用のクラルス

-----------------------------------------------------------------------------*/
public static class CRankingPrefetch
{
	/// <summary>
	/// Holds the latest response from Parse or Error. Reset sets it back to null, and each Parse or
	/// Error call replaces it with a new object.
	/// </summary>
	public static RankingNetAccessScript.RankingResponse	s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	/// <summary>
	/// Chooses Mode from the current arena transition before building the request: Raid gives RAID,
	/// Rank gives TOTAL, any other value except None gives ARENA, and None gives NORMAL. Because
	/// Mode is static, later requests that rely on it also use this choice.
	/// </summary>
	public static ServerWebRequest Call(
		  ServerWebRequest.ResponseDelegate		RecvWebResponseRoot
	){
		ServerWebRequest request;
		AppGlobal.ArenaTransition trans = AppGlobal.GetArenaTransition();
		if (trans == AppGlobal.ArenaTransition.Raid)
		{
			AppGlobal.SetArenaTransition(trans);
			RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
		}
		else if (trans == AppGlobal.ArenaTransition.Rank)
		{
			AppGlobal.SetArenaTransition(trans);
			RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.TOTAL;
		}
		else if (trans != AppGlobal.ArenaTransition.None)
		{
			AppGlobal.SetArenaTransition(trans);
			RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
		}
		else
		{
			RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.NORMAL;
		}

		// Uses the overload with an empty form and no error delegate, passing isTerminator as
		// true.
		request = RankingNetAccessScript.callDelegate(
			true,
			RecvWebResponseRoot
			);

		return (request);
	}

	/// <summary>
	/// Builds a fresh response on every call and parses without a try block, so errors from a
	/// malformed dictionary reach the caller after s_Result has already been replaced.
	/// </summary>
	public static CIResponse Parse( Dictionary<string, object> dict )
	{
		s_Result = new RankingNetAccessScript.RankingResponse();
		RankingNetAccessScript.Parse( dict, s_Result );
		return s_Result;
	}

	/// <summary>
	/// A fatal error sets res_code to -1 and any other error sets it to 1, both with the generic
	/// unknown-error message, so callers can tell the two apart from s_Result.
	/// </summary>
	public static void Error( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		s_Result = new RankingNetAccessScript.RankingResponse();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}

}
