/*
 * Requests one field's town and turns the reply into a SIM_GotoCityData. call reports back through
 * a MonoBehaviour and a method name, callDelegate through a delegate; in tutorial king mode
 * callDelegate posts to OpeningTown.do with account values instead of the field_id. close converts
 * a finished request into a SimGotoCityResponse, parsing only when the request is done without an
 * error. Parse fills m_gotoCityData key by key and also writes shared state: AppGlobal's tile type
 * and area data in tutorial king mode and CityAreaEx's open parcels. A missing required key
 * throws, and the catch keeps whatever was parsed before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimGotoCity {
	// 街へ移動
	public static ServerWebRequest call(bool isTerminator, MonoBehaviour cb_script, string ivk_mthd, int field_id) {
		string url       = ServerComWork.stBaseURL + "Town.do";
		WWWForm wwwform  = new WWWForm();
		wwwform.AddField("field_id", field_id.ToString());
		var req = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader, cb_script, ivk_mthd, ServerConst.RESPONSE_TYPE.SimGotoCity, isTerminator);
		return req;
	}

	// delegate版(CS_Connect_Commonの継承を使用せずに通信).
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id) {
		string url = ServerComWork.stBaseURL;
		WWWForm wwwform = new WWWForm();

		// In tutorial king mode field_id is ignored and the form sends world_id, kc_id, password
		// and the language enum as its integer value.
		if ( AppGlobal.m_is_tutrial_king_mode ) {
			url += "OpeningTown.do";
			wwwform.AddField("world_id", ServerComWork.UserPrefs.GetWorldID().ToString());
			wwwform.AddField("kc_id",    ServerComWork.UserPrefs.GetKCID());
			wwwform.AddField("password", ServerComWork.UserPrefs.GetPassword());
			wwwform.AddField("language", ((int)ServerComWork.UserPrefs.GetLanguage()).ToString());
		}
		else {
			url += "Town.do";
			wwwform.AddField("field_id", field_id.ToString());
		}
		
		ServerWebRequest req = new ServerWebRequest (url, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimGotoCity, isTerminator);
		return req;
	}

	/// <summary>
	/// When the request is unfinished but has no error, error becomes null instead of the
	/// constructor's empty string, and res_code stays 0.
	/// </summary>
	public static SimGotoCityResponse close(ServerWebRequest req) {
		var dret = new SimGotoCityResponse();
		if(req.isDone && req.error == null){
			dret.Parse(req.stReturn);
		}else{
			dret.error = req.error;
		}
		return dret;
	}
}


public class SimGotoCityResponse : CIResponse {
	public SIM_GotoCityData m_gotoCityData;	// 街に行くときの情報

	/// <summary>
	/// m_gotoCityData is allocated here so Parse can assign into it directly and a failed parse
	/// still leaves a non-null object.
	/// </summary>
	public SimGotoCityResponse() {
		res_code=0; error=string.Empty;
		m_gotoCityData = new SIM_GotoCityData();
	}
	public void Parse(string jstr) {
		try{
			ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
			var dic = jsonobj.parse();
			// A server error returns before any field is read, so m_gotoCityData keeps its
			// defaults.
			int com_code = System.Convert.ToInt32(dic["res_code"]);
			if(com_code != 0) {
				string error_msg = System.Convert.ToString(dic["error_msg"]);
				error = ServerUtility.PrepareErrorMessage(error_msg);
				res_code = com_code;
				return;
			}else{
			}
			
			// These global parsers read from the same top-level dictionary and run before the town
			// fields, so their effect remains even if a later key is missing.
			if ( AppGlobal.m_is_tutrial_king_mode ) {
				// タイルの種類データベース（初期化本人確認時に利用できず、ここでのみ利用可能になる）.
	 			AppGlobal.ParseCityTileTypeDataBase ( dic );
	 			// 解放可能エリアの情報解析.
	 			AppGlobal.ParseCityArea( dic );
			}

			// Every key from here to the task lists is required; a missing one throws
			// KeyNotFoundException, caught at the end.
			m_gotoCityData.server_tm     = System.Convert.ToInt64(dic["server_tm"]);
			m_gotoCityData.reload_time   = System.Convert.ToInt64(dic["reload_time"]);
			m_gotoCityData.field_id      = System.Convert.ToInt32(dic["field_id"]);		// フィールドID.
			m_gotoCityData.field_name    = System.Convert.ToString(dic["field_name"]);	// フィールドの名前.
			m_gotoCityData.field_type    = System.Convert.ToInt32(dic["field_type"]);	// フィールドタイプ.
			m_gotoCityData.lev           = System.Convert.ToInt32(dic["lev"]);			// レベル.
			m_gotoCityData.vari          = System.Convert.ToInt32(dic["vari"]);			// バリエーション.
			m_gotoCityData.castle_tile_level      = System.Convert.ToInt32(dic["castle_tile_level"]);
			m_gotoCityData.university_tile_level  = System.Convert.ToInt32(dic["university_tile_level"]);
			m_gotoCityData.hp_now        = System.Convert.ToInt32(dic["hp_now"]);		// 現在HP.
			m_gotoCityData.hp_max        = System.Convert.ToInt32(dic["hp_max"]);		// 最大HP.
			m_gotoCityData.headcount_now = System.Convert.ToInt32(dic["headcount_now"]);// 実際に使用している戦士の出現責任数.
			m_gotoCityData.monster_max   = System.Convert.ToInt32(dic["monster_max"]);	// 戦士の出現責任数の最大値.
			// The bounds are converted to bytes, so a value outside 0 to 255 throws
			// OverflowException and aborts the parse.
			m_gotoCityData.valid_size.town_x0 = System.Convert.ToByte(dic["town_x0"]);	// 街のサイズ.
			m_gotoCityData.valid_size.town_x1 = System.Convert.ToByte(dic["town_x1"]);
			m_gotoCityData.valid_size.town_y0 = System.Convert.ToByte(dic["town_y0"]);
			m_gotoCityData.valid_size.town_y1 = System.Convert.ToByte(dic["town_y1"]);
			m_gotoCityData.build_sametime     = System.Convert.ToInt32(dic["build_sametime"]);  	// 同時建設可能数.
			m_gotoCityData.build_reserve_free = System.Convert.ToInt32(dic["build_reserve_free"]);	// 現在消化している予約建てゴールド分.
			m_gotoCityData.build_reserve_cp 	= System.Convert.ToInt32(dic["build_reserve_cp"]);	// 利用可能予約建てクリスタル分.
			m_gotoCityData.now_build_sametime = System.Convert.ToInt32 ( dic [ "now_build_sametime"]);  // 現在の同時建築数.
			m_gotoCityData.now_build_reserve  = System.Convert.ToInt32 ( dic [ "now_build_reserve"] ); 	// 現在の予約建て数	.

			// 同時建設ゲージを減らせるデータ.
			if ( dic.ContainsKey( "tutorial_mode") ) {
				// tutorial_val is read whenever tutorial_mode is present, so the server must send
				// both together.
				m_gotoCityData.tutorial_mode = System.Convert.ToInt32 ( dic [ "tutorial_mode" ] );	
				m_gotoCityData.tutorial_val = System.Convert.ToInt32 ( dic [ "tutorial_val" ] );
			}

			if ( dic.ContainsKey("final_area_flag") ) {
				// When the key is absent the field keeps its default instead of being reset.
				m_gotoCityData.final_area_flag  = System.Convert.ToInt32 ( dic["final_area_flag"]);
			}

			// quest.
			var dict_quest = dic["quest"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_QuestData(dict_quest,  out m_gotoCityData.quest);
			// 支援兵.
			var dict_support = dic["support"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_SupportData(dict_support, out m_gotoCityData.support);
			// 掛け合い.
			var dict_skit    = dic["skit"]    as Dictionary<string, object>;
			ServerUtility.Parse_SIM_SkitData(dict_skit,       out m_gotoCityData.skit);
			// 資源総数.
			var dict_res     = dic["resource"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_ResourceData(dict_res,   out m_gotoCityData.res);
			
			// 全てのタイルデータ.
			var list_tiles   = dic["tiles"]   as List<object>;
			ServerUtility.Parse_SIM_TilesData(list_tiles,     out m_gotoCityData.tiles);
			// 町中の道コマンド情報.
			ServerUtility.Parse_SIM_CityRoad(dic, out m_gotoCityData.road );
			
			// 町中のタイルカウント数.
			var list_tile_count = dic["tile_type_count"] as List<object>;
			// Each entry is a three-element array [id, count, count_max]; for example [12, 3, 5]
			// gives id 12, count 3, count_max 5.
			m_gotoCityData.tile_type_count = new TileTypeCount[ list_tile_count.Count ];
			for(int i=0; i<list_tile_count.Count; ++i) {
				var tile_count     = list_tile_count[i] as List<object>;
				m_gotoCityData.tile_type_count[ i ] = new TileTypeCount();
				TileTypeCount tc   = m_gotoCityData.tile_type_count[ i ];
				tc.id        = System.Convert.ToInt32(tile_count[0]);
				tc.count     = System.Convert.ToInt32(tile_count[1]);
				tc.count_max = System.Convert.ToInt32(tile_count[2]);
			}

			// 内政官ブースト.
			var list_boost = dic["workers_house_touch_boost"] as List<object>;
			ServerUtility.Parse_WorkersHouseBoost(list_boost, out m_gotoCityData.workers_house_boost);

			// 支援兵建設ボーナス.
			var bonus_arr = dic["support_build_bonus"] as List<object>;
			// One float per entry, in order; for example [0.1, 0.2] gives {0.1f, 0.2f}.
			m_gotoCityData.support_build_bonus = new float[ bonus_arr.Count ];
			for(int i=0; i<bonus_arr.Count; ++i) {
				m_gotoCityData.support_build_bonus[i] = System.Convert.ToSingle(bonus_arr[i]);
			}
			// 支援兵クリスタル増加.
			var crystal_bonus = dic["support_crystal_bonus"] as List<object>;  // ダイヤ増加ボーナス情報.
			// Each entry maps tile_id and effect_value; for example {tile_id: 7, effect_value: 5}
			// gives tile_id 7 and percentage 5f.
			m_gotoCityData.support_crystal_bonus = new SupportCrystalBonus[ crystal_bonus.Count ];	// タイルIDと増加値.
			for(int i=0; i<crystal_bonus.Count; ++i) {
				var bonus = crystal_bonus[ i ] as Dictionary<string, object>;
				m_gotoCityData.support_crystal_bonus[ i ].tile_id    = System.Convert.ToInt32(bonus["tile_id"]);	// タイルID.
				m_gotoCityData.support_crystal_bonus[ i ].percentage = System.Convert.ToSingle(bonus["effect_value"]);	// パーセンテージ増加値.
			}

			// 街中の開放エリアを更新
			var list_areas = dic["areas"] as List<object>;
			// Exactly 35 entries are read: a shorter list throws ArgumentOutOfRangeException,
			// extra entries are ignored, and each must fit in a byte.
			byte[] parcels = new byte[35];
			for(int i=0; i<35; ++i) {
				parcels[ i ] = System.Convert.ToByte(list_areas[ i ]);
			}
			// Writes the open parcels into shared city-area state rather than into m_gotoCityData.
			CityAreaEx.SetOpen(parcels);


			// タスクレベルアップの状態を示します.
			var list_build = dic["task_build"] as List<object>;
			// The six task lists are required keys, each handed as a list to its own ServerUtility
			// parser.
			ServerUtility.Parse_SIM_TaskBuildData(list_build, out m_gotoCityData.task_build);
			// タスク破棄の状態を示します.
			var list_destroy = dic["task_destroy"] as List<object>;
			ServerUtility.Parse_SIM_TaskDestroyData(list_destroy, out m_gotoCityData.task_destroy);
			// タスク生産の状態を示します.
			var list_create = dic["task_create"] as List<object>;
			ServerUtility.Parse_SIM_TaskCreateData(list_create, out m_gotoCityData.task_create);
			// タスク派兵の状態を示します.
			var list_sortie = dic["task_sortie"] as List<object>;
			ServerUtility.Parse_SIM_TaskSortieData(list_sortie, out m_gotoCityData.task_sortie);
			// タスク帰還の状態を示します.
			var list_return = dic["task_return"] as List<object>;
			ServerUtility.Parse_SIM_TaskReturnData(list_return, out m_gotoCityData.task_return);
			// 他城で行っているタスクの状態を示します.
			var list_other = dic["other_town_task"] as List<object>;
			ServerUtility.Parse_SIM_OtherCityTask(list_other, out m_gotoCityData.other_town_task);

			// ニュース情報.
			if (dic.ContainsKey("news")) {
				var dict_news    = dic["news"]    as Dictionary<string, object>;
				// News is parsed only when the key holds a non-empty object; otherwise news stays
				// unassigned.
				if (dict_news != null && dict_news.Count > 0) {
					ServerUtility.Parse_SIM_News(dict_news,  out m_gotoCityData.news);
				}
			}

			// ポップアップメッセージ.
			if (dic.ContainsKey("popup_message_list")) {
				var list_message = dic ["popup_message_list"] as List<object>;
				// An empty list leaves popup_message_list unassigned; each entry needs msg1, msg2
				// and msg3.
				if (list_message.Count > 0) {
					m_gotoCityData.popup_message_list = new SIM_PopupMessageList[list_message.Count];
					for (int i=0; i<list_message.Count; i++) {
						var dict = list_message [i] as Dictionary<string, object>;
						m_gotoCityData.popup_message_list [i] = new SIM_PopupMessageList ();
						m_gotoCityData.popup_message_list [i].msg1 = System.Convert.ToString (dict ["msg1"]);
						m_gotoCityData.popup_message_list [i].msg2 = System.Convert.ToString (dict ["msg2"]);
						m_gotoCityData.popup_message_list [i].msg3 = System.Convert.ToString (dict ["msg3"]);
						// Monster is checked first, so an entry holding both keys gets only its
						// monster parsed.
						if (dict.ContainsKey ("monster")){
							ServerUtility.Parse_SIM_Monster (dict ["monster"] as Dictionary<string, object>, out m_gotoCityData.popup_message_list [i].monster);
						} else if (dict.ContainsKey ("commander")) {
							ServerUtility.Parse_SIM_Commander (dict ["commander"] as Dictionary<string, object>, out m_gotoCityData.popup_message_list [i].commander);
						}
					}
				}
			}

			// 戦況情報.
			if ( dic.ContainsKey("war_summary_msg") ) {
				// The summary is wrapped in a log entry with id -1; the timestamp goes through
				// ServerUtility.ToInt64 with 0 as its fallback argument.
				SIM_AllianceBbsWarLog log = new SIM_AllianceBbsWarLog();
				log.id = -1;
				log.message   = System.Convert.ToString ( dic[ "war_summary_msg" ] );
				log.timestamp = ServerUtility.ToInt64(dic, "war_summary_timestamp", 0);
				m_gotoCityData.war_summary = log;
			}
			else {
				// Cleared explicitly, so the absence of the key is visible as null.
				m_gotoCityData.war_summary = null;
			}

			if (dic.ContainsKey ("recommend_alliance")) {
				var list_recommend = dic["recommend_alliance"] as List<object>;
				// An empty list leaves recommend_alliance unassigned; every listed key is required
				// in each entry.
				if (list_recommend.Count > 0) {
					m_gotoCityData.recommend_alliance = new SIM_RecommendAlliance[list_recommend.Count];
					for (int i=0; i<list_recommend.Count; i++) {
						var dict = list_recommend[i] as Dictionary<string, object>;
						m_gotoCityData.recommend_alliance[i] = new SIM_RecommendAlliance ();
						m_gotoCityData.recommend_alliance[i].job_id = System.Convert.ToInt32 (dict ["job_id"]);
						m_gotoCityData.recommend_alliance[i].alliance_name   = System.Convert.ToString (dict ["alliance_name"]);
						m_gotoCityData.recommend_alliance[i].alliance_id     = System.Convert.ToInt32 (dict ["alliance_id"]);
						m_gotoCityData.recommend_alliance[i].level           = System.Convert.ToInt32 (dict ["level"]);
						m_gotoCityData.recommend_alliance[i].user_name       = System.Convert.ToString (dict ["user_name"]);
						m_gotoCityData.recommend_alliance[i].member          = System.Convert.ToInt32 (dict ["member"]);
						m_gotoCityData.recommend_alliance[i].language        = System.Convert.ToInt32 (dict ["language"]);
						m_gotoCityData.recommend_alliance[i].comment         = System.Convert.ToString (dict ["comment"]);
					}
				}
			}

			if (dic.ContainsKey ("invite_alliance")) {
				var list_invite = dic["invite_alliance"] as List<object>;
				// As with recommendations, an empty list leaves invite_alliance unassigned and
				// every key is required.
				if (list_invite.Count > 0) {
					m_gotoCityData.invite_alliance = new SIM_InvitationAlliance[list_invite.Count];
					for (int i=0; i<list_invite.Count; i++) {
						var dict = list_invite[i] as Dictionary<string, object>;
						m_gotoCityData.invite_alliance[i] = new SIM_InvitationAlliance ();
						m_gotoCityData.invite_alliance[i].alliance_id = System.Convert.ToInt32 (dict ["alliance_id"]);
						m_gotoCityData.invite_alliance[i].user_name   = System.Convert.ToString (dict ["user_name"]);
						m_gotoCityData.invite_alliance[i].job_id      = System.Convert.ToInt32 (dict ["job_id"]);
						m_gotoCityData.invite_alliance[i].language    = System.Convert.ToInt32 (dict ["language"]);
						m_gotoCityData.invite_alliance[i].rank        = System.Convert.ToInt32 (dict ["rank"]);
						m_gotoCityData.invite_alliance[i].lx          = System.Convert.ToInt32 (dict ["lx"]);
						m_gotoCityData.invite_alliance[i].ly          = System.Convert.ToInt32 (dict ["ly"]);
					}
				}
			}

			if (dic.ContainsKey ("feed")) {
				var list_feed = dic["feed"] as List<object>;
				// Each entry needs time, uniq_id and detail; an empty list leaves feed unassigned.
				if (list_feed.Count > 0) {
					m_gotoCityData.feed = new SIM_Feed[list_feed.Count];
					for (int i=0; i<list_feed.Count; i++) {
						var dict = list_feed[i] as Dictionary<string, object>;
						m_gotoCityData.feed[i] = new SIM_Feed ();
						m_gotoCityData.feed[i].time   = System.Convert.ToInt64 (dict ["time"]);
						m_gotoCityData.feed[i].uniq_id = System.Convert.ToInt64 (dict ["uniq_id"]);
						m_gotoCityData.feed[i].detail = System.Convert.ToString (dict ["detail"]);
					}
				}
			}

			if (dic.ContainsKey ("commander_employment")) {
				m_gotoCityData.commander_employment = System.Convert.ToString (dic ["commander_employment"]);
			}

			if (dic.ContainsKey ("officer_message")) {
				// The object is created before its contents are read, so a missing msg or officer
				// key leaves a partly filled officer_message.
				m_gotoCityData.officer_message = new SIM_OfficerMessage();
				var dict = dic ["officer_message"] as Dictionary<string, object>;
				m_gotoCityData.officer_message.msg = System.Convert.ToString (dict ["msg"]);
				var list = dict["officer"] as List<object>;
				// An empty officer list leaves officer null while msg is still set.
				if (list.Count > 0) {
					m_gotoCityData.officer_message.officer = new SIM_OfficerMessage.Officer[list.Count];
					for (int i=0; i<list.Count; i++) {
						var dict_officer = list[i] as Dictionary<string, object>;
						m_gotoCityData.officer_message.officer[i] = new SIM_OfficerMessage.Officer();
						m_gotoCityData.officer_message.officer[i].id = System.Convert.ToInt32 (dict_officer ["id"]);
						m_gotoCityData.officer_message.officer[i].name = System.Convert.ToString (dict_officer ["name"]);
					}
				}
			}

			// 戦況予想.
			if (dic.ContainsKey("selection")) {
				// The single-argument overload below is the one chosen here.
				ParseSelection(dic);
			}

		} catch(System.Exception e) {
			// Only error is set; res_code stays 0 and fields parsed before the failure keep their
			// values.
			error = (e != null) ? e.Message : string.Empty;
		}
	}
	/// <summary>
	/// Innermost overload: one selection candidate with its prize and monster; the overloads are
	/// picked by the out parameter's type.
	/// </summary>
	private void ParseSelection(Dictionary<string, object> dict, out SIM_CitySelection.Array array) {
		array = new SIM_CitySelection.Array();
		array.prize_type = System.Convert.ToInt32 (dict ["prize_type"]);
		array.prize_id   = System.Convert.ToInt32 (dict ["prize_id"]);
		ServerUtility.Parse_SIM_Monster (dict ["monster"] as Dictionary<string, object>, out array.monster);
		array.is_hold    = System.Convert.ToInt32 (dict ["is_hold"]);
	}
	/// <summary>
	/// Middle overload: an empty array list returns early, leaving selection.array null while
	/// hold_num and hold_cp are set.
	/// </summary>
	private void ParseSelection(Dictionary<string, object> dict, out SIM_CitySelection selection) {
		selection = new SIM_CitySelection();
		selection.hold_num = System.Convert.ToInt32 (dict ["hold_num"]);
		selection.hold_cp  = System.Convert.ToInt32 (dict ["hold_cp"]);
		var list = dict ["array"] as List<object>;
		if (list.Count <= 0)
			return;
		selection.array = new SIM_CitySelection.Array[list.Count];
		for (int i=0; i<list.Count; i++) {
			var dict_candidate = list[i] as Dictionary<string, object>;
			ParseSelection (dict_candidate, out selection.array[i]);
		}
	}
	/// <summary>
	/// Outer overload: reads the top-level selection list and hands each element to the middle
	/// overload; an empty list leaves m_gotoCityData.selection unassigned.
	/// </summary>
	private void ParseSelection(Dictionary<string, object> dict) {
		var list = dict ["selection"] as List<object>;
		if (list.Count <= 0)
			return;
		m_gotoCityData.selection = new SIM_CitySelection[list.Count];
		for (int i=0; i<list.Count; i++) {
			var dict_selection = list[i] as Dictionary<string, object>;
			// out writes straight into the array slot just allocated.
			ParseSelection (dict_selection, out m_gotoCityData.selection[i]);
		}
	}
}
