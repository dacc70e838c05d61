using UnityEngine;
using System.Collections.Generic;

public class StartSequenceReq {
	/// <summary>
	/// AUTH: signs the saved account in to the chosen world. It always goes to the auth host of the
	/// selected server entry; the reply names the game server (sim_fqdn) that every later request
	/// uses. The invite code is sent as given (empty when there is none).
	/// </summary>
	public static ServerWebRequest callDelegate_AUTH(bool isTerminator, int world_id, string kcid, string password,
	                                                 MLTable.Language language, string version, string invite_cid, string invite_serial,
	                                                 ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt) {
		ServerPreferences.Settings settings = ServerComWork.Preferences.GetSettings(ServerComWork.ServerType);
		string url = settings.m_authPrefix + settings.m_auth + "/" + "Auth.do";
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("world_id",      world_id);
		wwwform.AddField("kc_id",         (kcid != null) ? kcid : string.Empty);
		wwwform.AddField("password",      (password != null) ? password : string.Empty);
		wwwform.AddField("language",      (int)language);
		wwwform.AddField("version",       (version != null) ? version : string.Empty);
		wwwform.AddField("invite_cid",    (invite_cid != null) ? invite_cid : string.Empty);
		wwwform.AddField("invite_serial", (invite_serial != null) ? invite_serial : string.Empty);

		ServerWebRequest req = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader,
		                                            dlgt, ServerConst.RESPONSE_TYPE.Auth, isTerminator, errDlgt);
		return req;
	}

	/// <summary>
	/// A non-zero res_code keeps the code and error message and stops there. user_id and the
	/// server names are required; is_new_user and exist_user_name read as 0 when absent; the town's
	/// tile types, tile levels and areas, the CP prices (shop_item_price), the fields' yields, and the monster, commander and
	/// skill masters go to AppGlobal. A reply
	/// that cannot be read becomes the unknown error code.
	/// </summary>
	public static void Parse_AUTH(string jstr, StSeqResponse_AUTH resp) {
		try{
			ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
			var dic = jsonobj.parse();
			if(ServerUtility.CheckResultCode(dic, resp) != 0) {
				return;
			}
			StSeqResponse_AUTH.Data data = resp.m_data;
			data.user_id         = System.Convert.ToInt32(dic["user_id"]);
			data.sim_fqdn        = System.Convert.ToString(dic["sim_fqdn"]);
			data.act_fqdn        = System.Convert.ToString(dic["act_fqdn"]);
			data.act_port        = System.Convert.ToString(dic["act_port"]);
			data.is_new_user     = ServerUtility.ToInt32(dic, "is_new_user", 0);
			data.exist_user_name = ServerUtility.ToInt32(dic, "exist_user_name", 0);
			// The town's master data and the CP prices come with AUTH (only the tutorial's first town brings the town's itself).
			AppGlobal.ParseCityTileTypeDataBase( dic );
			AppGlobal.ParseCityTileLevelDataBase( dic );
			AppGlobal.ParseCityArea( dic );
			AppGlobal.ParseShopItemPrice( dic );
			// What each field of the map yields: rows [level*1000+vari, wood, stone, iron].
			List<object> rows = dic.ContainsKey( "field_material" ) ? dic["field_material"] as List<object> : null;
			if( rows != null ) {
				SIM_FieldMaterial material = new SIM_FieldMaterial();
				material.array = new int[rows.Count][];
				for( int i = 0; i < rows.Count; i++ ) {
					material.array[i] = ((List<object>)rows[i]).ConvertAll( v => System.Convert.ToInt32( v ) ).ToArray();
				}
				AppGlobal.SetFieldMaterial( material );
			}
			// So do the masters of the monsters, commanders and monster skills.
			AppGlobal.ParseMonsterDataBase( dic );
			AppGlobal.ParseCommanderDataBase( dic );
			AppGlobal.ParseMonsterSkillDataBase( dic );
		} catch(System.Exception e) {
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = (e != null) ? e.Message : string.Empty;
		}
	}

	/// <summary>
	/// The scene a logged-in player resumes at, from LOGIN's start_seq (GameDef.STARTSEQ_*): the
	/// opening steps each have their scene; the tutorial and free play go through
	/// NotificationSetup to the city, and so does any other value.
	/// </summary>
	public static string GetLoginNextScene(int start_seq) {
		switch(start_seq) {
		case GameDef.STARTSEQ_OPENING_ACTION_BEFORE:	return "OpeningStart";	// オープニング(アクション前)
		case GameDef.STARTSEQ_OPENING_ACTION_AFTER:		return "OpeningEnd";	// オープニング(アクション後)
		case GameDef.STARTSEQ_AREA_SELECT:				return "HomeSelect";	// エリア選択
		case GameDef.STARTSEQ_JOB_SELECT:				return "JobSelect";		// 職業選択
		case GameDef.STARTSEQ_OPENING_GACHA:			return "OpeningPack";	// 初回パック
		case GameDef.STARTSEQ_OPENING_GACHA_AFTER:		return "OpeningPack";	// 初回パックを引いた後(AppGlobal.start_seq_opening_gacha_after)
		case GameDef.STARTSEQ_TUTORIAL:					return "NotificationSetup";	// チュートリアルは街で
		case GameDef.STARTSEQ_FREE_PLAY:				return "NotificationSetup";
		default:										return "NotificationSetup";
		}
	}

	// Requests before AUTH go to the auth host of the selected server entry, as AUTH does.
	static string AuthURL(string api) {
		ServerPreferences.Settings settings = ServerComWork.Preferences.GetSettings(ServerComWork.ServerType);
		return settings.m_authPrefix + settings.m_auth + "/" + api;
	}

	/// <summary>
	/// RegistAccount: makes a new account of the typed KCID and password for this device.
	/// </summary>
	public static ServerWebRequest callDelegate_RegistAccount(bool isTerminator, string kcid, string password, string uuid,
	                                                          ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt) {
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("kc_id",    (kcid != null) ? kcid : string.Empty);
		wwwform.AddField("password", (password != null) ? password : string.Empty);
		wwwform.AddField("uuid",     (uuid != null) ? uuid : string.Empty);
		return new ServerWebRequest(AuthURL("RegistAccount.do"), wwwform, ServerComWork.hsHeader,
		                            dlgt, ServerConst.RESPONSE_TYPE.RegistAccount, isTerminator, errDlgt);
	}

	public static void Parse_RegistAccount(string jstr, CIResponse resp, SEQ_RegistAccount data) {
		try{
			var dic = new ServerSimpleJSON(jstr, true).parse();
			if(ServerUtility.CheckResultCode(dic, resp) != 0) {
				return;
			}
			data.sim_fqdn     = System.Convert.ToString(dic["sim_fqdn"]);
			data.act_fqdn     = System.Convert.ToString(dic["act_fqdn"]);
			data.act_port     = System.Convert.ToString(dic["act_port"]);
			data.user_id      = ServerUtility.ToInt32(dic, "user_id", -1);
			data.serial_id    = System.Convert.ToString(dic["serial_id"]);
			data.mail_address = System.Convert.ToString(dic["mail_address"]);
		} catch(System.Exception e) {
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = (e != null) ? e.Message : string.Empty;
		}
	}

	/// <summary>
	/// KCIDInput: the KCID and password of an account the player already has; the reply says whether
	/// they fit one.
	/// </summary>
	public static ServerWebRequest callDelegate_KCIDInput(bool isTerminator, string kcid, string password,
	                                                      ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt) {
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("kc_id",    (kcid != null) ? kcid : string.Empty);
		wwwform.AddField("password", (password != null) ? password : string.Empty);
		return new ServerWebRequest(AuthURL("KCIDInput.do"), wwwform, ServerComWork.hsHeader,
		                            dlgt, ServerConst.RESPONSE_TYPE.KCIDInput, isTerminator, errDlgt);
	}

	public static void Parse_KCIDInput(string jstr, CIResponse resp) {
		try{
			ServerUtility.CheckResultCode(new ServerSimpleJSON(jstr, true).parse(), resp);
		} catch(System.Exception e) {
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = (e != null) ? e.Message : string.Empty;
		}
	}

	/// <summary>
	/// WorldList: the worlds an account can play in.
	/// </summary>
	public static ServerWebRequest callDelegate_WorldList(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt) {
		return new ServerWebRequest(AuthURL("WorldList.do"), new WWWForm(), ServerComWork.hsHeader,
		                            dlgt, ServerConst.RESPONSE_TYPE.WorldList, isTerminator, errDlgt);
	}

	public static List<SEQ_World> Parse_WorldList(string jstr, CIResponse resp) {
		var worlds = new List<SEQ_World>();
		try{
			var dic = new ServerSimpleJSON(jstr, true).parse();
			if(ServerUtility.CheckResultCode(dic, resp) != 0) {
				return worlds;
			}
			foreach(var o in (List<object>)dic["world_list"]) {
				var w = (Dictionary<string, object>)o;
				worlds.Add(new SEQ_World { world_id = System.Convert.ToInt32(w["world_id"]), name = System.Convert.ToString(w["name"]) });
			}
		} catch(System.Exception e) {
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = (e != null) ? e.Message : string.Empty;
		}
		return worlds;
	}

	/// <summary>
	/// WorldSelect: the account's choice of world; the reply names the world chosen.
	/// </summary>
	public static ServerWebRequest callDelegate_WorldSelect(bool isTerminator, string kcid, string password, int world_id,
	                                                        ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt) {
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("kc_id",    (kcid != null) ? kcid : string.Empty);
		wwwform.AddField("password", (password != null) ? password : string.Empty);
		wwwform.AddField("world_id", world_id);
		return new ServerWebRequest(AuthURL("WorldSelect.do"), wwwform, ServerComWork.hsHeader,
		                            dlgt, ServerConst.RESPONSE_TYPE.WorldSelect, isTerminator, errDlgt);
	}

	public static void Parse_WorldSelect(string jstr, CIResponse resp, SEQ_World data) {
		try{
			var dic = new ServerSimpleJSON(jstr, true).parse();
			if(ServerUtility.CheckResultCode(dic, resp) != 0) {
				return;
			}
			data.world_id = System.Convert.ToInt32(dic["world_id"]);
			data.name     = System.Convert.ToString(dic["name"]);
		} catch(System.Exception e) {
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = (e != null) ? e.Message : string.Empty;
		}
	}

	/// <summary>
	/// RegistUser: the name of the player signed in by AUTH.
	/// </summary>
	public static ServerWebRequest callDelegate_RegistUser(bool isTerminator, string name,
	                                                       ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt) {
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("name", (name != null) ? name : string.Empty);
		return new ServerWebRequest(ServerComWork.stBaseURL + "RegistUser.do", wwwform, ServerComWork.hsHeader,
		                            dlgt, ServerConst.RESPONSE_TYPE.RegistUser, isTerminator, errDlgt);
	}

	public static void Parse_RegistUser(string jstr, CIResponse resp, SEQ_RegistUser data) {
		try{
			var dic = new ServerSimpleJSON(jstr, true).parse();
			if(ServerUtility.CheckResultCode(dic, resp) != 0) {
				return;
			}
			data.user_id = System.Convert.ToInt32(dic["user_id"]);
		} catch(System.Exception e) {
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = (e != null) ? e.Message : string.Empty;
		}
	}
}
