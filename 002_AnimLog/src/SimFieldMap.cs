/*
 * Builds form requests to several field-map server endpoints and turns their JSON replies into
 * response objects. For the main map, a caller starts a request with call or callDelegate; once
 * the request ends, close wraps it in a SimFieldMapResponse, and on success Parse walks the
 * top-level dictionary and fills m_data through the parseField, parseUser, parseAlliance,
 * parseMarchArrow and parseBaseBuild helpers. Before each read, SimFieldMap sets the static
 * parsekey so that a caught exception can report the key that failed. SimFieldMapDetail and
 * SimFortressBuild keep the request builder and its parser together, with nested Response classes
 * that check res_code themselves. SimFieldMonsterView follows the SimFieldMap shape but hands the
 * whole reply to a single ServerUtility parser.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SimFieldMap
{
    /// <summary>
    /// Holds the key most recently set before a read, and the catch in Parse appends it to the
    /// error text. It is static, so every Parse call and helper in this class shares it. Inside
    /// nested loops it holds the inner key, so a failure in the town list reports "lx", not
    /// "towns". Reads that index dic with a literal key, such as task_sortie, sortie_count or
    /// quest, do not set it, so a failure there reports the key set before them.
    /// </summary>
    public static string parsekey = string.Empty;

    /// <summary>
    /// The URL is the shared base URL plus the endpoint name. Both call and callDelegate use it, so
    /// the two always reach the same endpoint.
    /// </summary>
    protected static string getURL()
    {
		string url = ServerComWork.stBaseURL + "FieldMap.do";

        return url;
    }

    protected static WWWForm getForm(int field_id)
    {
        var form = new WWWForm();

        // Only ids of zero or above are sent. A negative id such as -1 produces a form with no
        // fields at all, while 0 is sent as "0". SimFieldMonsterView.getForm draws the line
        // differently and sends only ids above 0.
        if (field_id >= 0) {
            form.AddField("field_id", field_id.ToString());
        }

        return form;
    }

    /// <summary>
    /// Builds the request with a MonoBehaviour and a method name as the callback, tagged with the
    /// SimFieldMap response type. isTerminator is passed through unchanged. The reply is turned
    /// into data later by close.
    /// </summary>
    public static ServerWebRequest call(bool isTerminator, MonoBehaviour cb_script, string ivk_mthd, int field_id)
    {
        var url = getURL();
        var form = getForm(field_id);

        return new ServerWebRequest(url, form, ServerComWork.hsHeader, cb_script, ivk_mthd, ServerConst.RESPONSE_TYPE.SimFieldMap, isTerminator);
    }

    /// <summary>
    /// Does the same as call, but the callback is a ResponseDelegate instead of a script and method
    /// name.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
    {
        var url = getURL();
        var form = getForm(field_id);

        return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFieldMap, isTerminator);
    }

    /// <summary>
    /// Fills one map cell from one element of the "fields" list. The keys id, x, y, lev, vari, type
    /// and user_id are indexed directly, so if any is missing a KeyNotFoundException reaches the
    /// catch in Parse. Every other key is optional and read through TryGetValue. When an optional
    /// key is absent, its dst field keeps whatever the new SIM_Field already held.
    /// </summary>
    protected static void parseField(Dictionary<string, object> src, SIM_Field dst) {
        parsekey = "id";
        dst.id = Convert.ToInt32( src[parsekey] );

        parsekey = "x";
        dst.x = Convert.ToInt32( src[parsekey] );

        parsekey = "y";
        dst.y = Convert.ToInt32( src[parsekey] );

        parsekey = "lev";
        dst.lev = Convert.ToInt32( src[parsekey] );

        parsekey = "vari";
        dst.vari = Convert.ToInt32( src[parsekey] );

        parsekey = "type";
        dst.type = Convert.ToInt32( src[parsekey] );

        parsekey = "user_id";
        dst.user_id = Convert.ToInt32( src[parsekey] );

        parsekey = "name";
        object name;
        if( src.TryGetValue(parsekey, out name) ) {
            // The "as" cast gives null when the value is not a string, for example a number, so
            // such a name is dropped silently rather than converted.
            dst.name = name as string;
        }

        // These three are always reset to 0 here, whatever the server sends; this reply never
        // supplies them.
        dst.dungeon = 0;
        dst.hp = 0;
        dst.hp_max = 0;

        parsekey = "fort_lev";
        object fortLev;
        if (src.TryGetValue(parsekey, out fortLev))
        {
            dst.fort_lev = Convert.ToInt32(fortLev);
        }

        parsekey = "sub_type";
        object subType ;
        if (src.TryGetValue(parsekey, out subType))
        {
            dst.sub_type = Convert.ToInt32(subType);
        }

        // 遺跡ヒント
        parsekey = "ruins_hint";
        object ruinsHint;
        if (src.TryGetValue(parsekey, out ruinsHint)) {
            dst.ruins_hint = Convert.ToInt32(ruinsHint);
        }

        // 遺跡のレベル
        parsekey = "ruins_lev";
        object ruinsLev;
        if (src.TryGetValue(parsekey, out ruinsLev)) {
            dst.ruins_lev = Convert.ToInt32(ruinsLev);
        }

        // 解放時間
        parsekey = "ruins_limit_tm";
        object ruinsLimitTm;
        if (src.TryGetValue(parsekey, out ruinsLimitTm)) {
            // Time values are read as Int64, while counts and flags are read as Int32.
            dst.ruins_limit_tm = Convert.ToInt64(ruinsLimitTm);
        }

        parsekey = "protection_tm";
        object protectionTm;
        if (src.TryGetValue(parsekey, out protectionTm))
        {
            dst.protection_tm = Convert.ToInt64(protectionTm);
        }

        // 多人数挑戦解放フラグ
        parsekey = "ruins_al_flg";
        object ruinsAlFlg;
        if (src.TryGetValue(parsekey, out ruinsAlFlg)) {
            dst.ruins_al_flg = Convert.ToInt32(ruinsAlFlg);
        }

        // 守備兵数
        parsekey = "forces_num";
        object forcesNum;
        if (src.TryGetValue(parsekey, out forcesNum)) {
            dst.forces_num = Convert.ToInt32(forcesNum);
        }

        // 闘技場強化フラグ
        parsekey = "tower_bonus";
        object towerBonus;
        if (src.TryGetValue(parsekey, out towerBonus)) {
            // Turns the integer flag into a bool: 0 gives false and any other value gives true, so
            // 1 and 2 both give true.
            dst.tower_bonus = ! ( Convert.ToInt32(towerBonus) == 0 );
        }

        // 同盟戦出撃状態(同時出撃数)
        parsekey = "al_sortie_num";
        object alSortieNum;
        if (src.TryGetValue(parsekey, out alSortieNum)) {
            dst.al_sortie_num = Convert.ToInt32(alSortieNum);
        }

        // 同盟戦出撃状態(次出撃1回目終了時刻)
        parsekey = "al_sortie_tm";
        object alSortieTm;
        if (src.TryGetValue(parsekey, out alSortieTm)) {
            dst.al_sortie_tm = Convert.ToInt64(alSortieTm);
        }

        // 同盟戦侵略状態(同時出撃数)
        parsekey = "al_enemy_num";
        object alEnemyNum;
        if (src.TryGetValue(parsekey, out alEnemyNum)) {
            dst.al_enemy_num = Convert.ToInt32(alEnemyNum);
        }

        // 同盟戦侵略状態(次侵略終了時刻)
        parsekey = "al_enemy_tm";
        object alEnemyTm;
        if (src.TryGetValue(parsekey, out alEnemyTm)) {
            dst.al_enemy_tm = Convert.ToInt64(alEnemyTm);
        }

        // 救援数
        parsekey = "al_reinforcement_num";
        object alReinforcementNum;
        if (src.TryGetValue(parsekey, out alReinforcementNum))
        {
            dst.al_reinforcement_num = Convert.ToInt32(alReinforcementNum);
        }
    }

    /// <summary>
    /// Fills one owner entry from the "users" list. Every key is required except
    /// master_alliance_id, so a reply that lacks any of the others fails the whole Parse.
    /// </summary>
    protected static void parseUser(Dictionary<string, object> src, SIM_Field_User dst) {
        parsekey = "user_id";
        dst.user_id = Convert.ToInt32( src[parsekey] );

        parsekey = "name";
        // Convert.ToString turns a null value into an empty string. parseField's "as string" would
        // leave null, so the two name fields behave differently on null.
        dst.name = Convert.ToString( src[parsekey] );

        // 同盟ID
        parsekey = "alliance_id";
        dst.alliance_id = Convert.ToInt32( src[parsekey] );

        // 本拠レベル
        parsekey = "castle_level";
        dst.castle_level = Convert.ToInt32( src[parsekey] );

        // 属性（練習中かどうかのフラグ）
        parsekey = "attr";
        dst.attr = Convert.ToInt32( src[parsekey] );

        // 親同盟ID
        parsekey = "master_alliance_id";
        object masterAllianceId;
        if( src.TryGetValue(parsekey, out masterAllianceId) ) {
            dst.master_alliance_id = Convert.ToInt32(masterAllianceId);
        }

        // 初心者の村フラグ
        parsekey = "is_beginner";
        dst.is_beginner = Convert.ToInt32( src[parsekey] );

        // BAN村フラグ
        parsekey = "is_ban";
        dst.is_ban = Convert.ToInt32( src[parsekey] );

        // 君主城マップかどうかフラグ
        parsekey = "is_leader";
        dst.is_leader = Convert.ToInt32( src[parsekey] );

		// fieldmap からの詳細情報
		parsekey = "arena_award_grade";
		dst.arena_award_grade = Convert.ToInt32( src[parsekey] );
	}

    /// <summary>
    /// Fills one alliance entry. All six keys are required, and every value except name is read as
    /// an integer.
    /// </summary>
    protected static void parseAlliance(Dictionary<string, object> src, SIM_Field_Alliance dst) {
        parsekey = "alliance_id";
        dst.alliance_id = Convert.ToInt32( src[parsekey] );

        parsekey = "name";
        dst.name = Convert.ToString( src[parsekey] );

        // 親同盟フラグ
        parsekey = "is_slave";
        dst.is_slave = Convert.ToInt32( src[parsekey] );

        // 国タイプ
        parsekey = "nation";
        dst.nation = Convert.ToInt32( src[parsekey] );

        // 同盟関係該当フラグ
        parsekey = "relation_type";
        dst.relation_type = Convert.ToInt32( src[parsekey] );

		// 同盟関係フラグ
		parsekey = "is_relation";
		dst.is_relation = Convert.ToInt32( src[parsekey] );
	}

    /// <summary>
    /// Reads one march line: its start cell (sx, sy), its end cell (ex, ey) and a time value tm.
    /// Parse uses it for all five march lists.
    /// </summary>
    protected static void parseMarchArrow(Dictionary<string, object> src, SIM_Field_MarchArrow dst) {
        parsekey = "sx";
        dst.sx = Convert.ToInt32( src[parsekey] );

        parsekey = "sy";
        dst.sy = Convert.ToInt32( src[parsekey] );

        parsekey = "ex";
        dst.ex = Convert.ToInt32( src[parsekey] );

        parsekey = "ey";
        dst.ey = Convert.ToInt32( src[parsekey] );

        parsekey = "tm";
        dst.tm = Convert.ToInt64( src[parsekey] );
    }

    /// <summary>
    /// Reads one base entry by cell id and local position. Parse uses it for the base_build,
    /// base_remove and land_remove lists alike.
    /// </summary>
    protected static void parseBaseBuild(Dictionary<string, object> src, SIM_BaseBuild dst)
    {
        parsekey = "field_id";
        dst.field_id = Convert.ToInt32( src[parsekey] );

        parsekey = "lx";
        dst.lx = Convert.ToInt32( src[parsekey] );

        parsekey = "ly";
        dst.ly = Convert.ToInt32( src[parsekey] );

        parsekey = "tm";
        dst.tm = Convert.ToInt64( src[parsekey] );

        parsekey = "sub_type";
        dst.sub_type = Convert.ToInt32( src[parsekey] );
    }

    /// <summary>
    /// Steps through the reply in a fixed order. Any exception stops it at that step and is
    /// reported in resp.error. Data already written to m_data before the failure stays in place, so
    /// a caller must check error before trusting m_data.
    /// </summary>
    public static void Parse(string jstr, SimFieldMapResponse resp)
    {
        try {
            ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> dic = json.parse();

            // A nonzero result stops parsing before m_data is touched, so m_data keeps the empty
            // instance the response constructor made.
            if( ServerUtility.CheckResultCode(dic, resp) != 0 ) return;

            // 時刻
            parsekey = "server_tm";
            resp.m_data.server_tm = Convert.ToInt64(dic[parsekey]);

            // データ再取得時刻
            parsekey = "reload_time";
            resp.m_data.reload_time = Convert.ToInt64( dic[parsekey] );

            // リソース情報
            parsekey = "resource";
            Dictionary<string, object> dic_resource = dic[parsekey] as Dictionary<string, object>;
            // Because the argument is an out parameter, the helper must assign res, and whatever
            // it produces replaces the previous value.
            ServerUtility.Parse_SIM_ResourceData(dic_resource, out resp.m_data.res);

            // フィールドリスト
            parsekey = "fields";
            // If the key is missing, the lookup throws. If the value is not a list, the "as" cast
            // gives null and Count throws. Both cases end in the catch.
            List<object> list_field = dic[parsekey] as List<object>;
            int il_count = list_field.Count;
            // The array is sized from the list, so an empty list gives a zero-length array, not
            // null.
            resp.m_data.fields = new SIM_Field[il_count];
            for (int i = 0; i < il_count; i++) {
                Dictionary<string, object> dic_field = list_field[i] as Dictionary<string, object>;

                resp.m_data.fields[i] = new SIM_Field();
                parseField(dic_field, resp.m_data.fields[i]);
            }

            // ユーザーリスト
            parsekey = "users";
            object objList_user;
            // users is optional. Absent gives null, while a present but empty list gives a
            // zero-length array, so callers must tell the two cases apart.
            if ( dic.TryGetValue(parsekey, out objList_user) ) {
                List<object> list_user = objList_user as List<object>;
                int iu_count = list_user.Count;
                resp.m_data.users = new SIM_Field_User[iu_count];
                for (int i = 0; i < iu_count; i++) {
                    Dictionary<string, object> dic_user = list_user[i] as Dictionary<string, object>;

                    resp.m_data.users[i] = new SIM_Field_User();
                    parseUser(dic_user, resp.m_data.users[i]);
                }
            }
            else {
                resp.m_data.users = null;
            }

            // 同盟リスト
            parsekey = "alliances";
            object objList_al;
            // Handled like users: a missing key leaves alliances null, and an empty list gives a
            // zero-length array.
            if( dic.TryGetValue(parsekey, out objList_al) ) {
                List<object> list_al = objList_al as List<object>;
                int ia_count = list_al.Count;
                resp.m_data.alliances = new SIM_Field_Alliance[ia_count];
                for (int i = 0; i < ia_count; i++) {
                    Dictionary<string, object> dic_al = list_al[i] as Dictionary<string, object>;

                    resp.m_data.alliances[i] = new SIM_Field_Alliance();
                    parseAlliance(dic_al, resp.m_data.alliances[i]);
                }
            }
            else {
                resp.m_data.alliances = null;
            }

            //フレンドリーメッセージ
            parsekey = "friendly_message";
            // The key must exist, but a null value becomes an empty string through
            // Convert.ToString.
            resp.m_data.friendly_message = System.Convert.ToString( dic[parsekey] );

            //無敵化状態説明メッセージ
            parsekey = "inviolability_message";
            resp.m_data.inviolability_message = System.Convert.ToString( dic[parsekey] );

            // 行軍リスト
            parsekey = "march";
            object objData_march;
            // The whole march block is optional, but once it is present all five sub-lists
            // (sortie, return, reinforcement, enemy, ruins) are required. A missing one throws and
            // leaves march partly filled.
            if( dic.TryGetValue(parsekey, out objData_march) ) {
                Dictionary<string, object> data_march = objData_march as Dictionary<string, object>;

                resp.m_data.march = new SIM_Field_March();

                // 出撃
                parsekey = "sortie";
                List<object> list_sorties = data_march[parsekey] as List<object>;
                int is_count = list_sorties.Count;
                resp.m_data.march.sorties = new SIM_Field_MarchArrow[is_count];
                for ( int i=0; i<is_count; ++i ) {
                    Dictionary<string, object> dic_march = list_sorties[i] as Dictionary<string, object>;

                    resp.m_data.march.sorties[i] = new SIM_Field_MarchArrow();
                    parseMarchArrow(dic_march, resp.m_data.march.sorties[i]);
                }

                // 帰還
                parsekey = "return";
                List<object> list_rets = data_march[parsekey] as List<object>;
                int ir_count = list_rets.Count;
                resp.m_data.march.rets = new SIM_Field_MarchArrow[ir_count];
                for ( int i=0; i<ir_count; ++i ) {
                    Dictionary<string, object> dic_march = list_rets[i] as Dictionary<string, object>;

                    resp.m_data.march.rets[i] = new SIM_Field_MarchArrow();
                    parseMarchArrow(dic_march, resp.m_data.march.rets[i]);
                }

                // 救援
                parsekey = "reinforcement";
                List<object> list_rfs = data_march[parsekey] as List<object>;
                int irf_count = list_rfs.Count;
                resp.m_data.march.reinforcements = new SIM_Field_MarchArrow[irf_count];
                for ( int i=0; i<irf_count; ++i ) {
                    Dictionary<string, object> dic_march = list_rfs[i] as Dictionary<string, object>;

                    resp.m_data.march.reinforcements[i] = new SIM_Field_MarchArrow();
                    parseMarchArrow(dic_march, resp.m_data.march.reinforcements[i]);
                }

                // 侵略
                parsekey = "enemy";
                List<object> list_enemies = data_march[parsekey] as List<object>;
                int ie_count = list_enemies.Count;
                resp.m_data.march.enemies = new SIM_Field_MarchArrow[ie_count];
                for ( int i=0; i<ie_count; ++i ) {
                    Dictionary<string, object> dic_march = list_enemies[i] as Dictionary<string, object>;

                    resp.m_data.march.enemies[i] = new SIM_Field_MarchArrow();
                    parseMarchArrow(dic_march, resp.m_data.march.enemies[i]);
                }

                // 遺跡
                parsekey = "ruins";
                List<object> list_ruins = data_march[parsekey] as List<object>;
                int iruins_count = list_ruins.Count;
                resp.m_data.march.ruins = new SIM_Field_MarchArrow[iruins_count];
                for ( int i=0; i<iruins_count; ++i ) {
                    Dictionary<string, object> dic_march = list_ruins[i] as Dictionary<string, object>;

                    resp.m_data.march.ruins[i] = new SIM_Field_MarchArrow();
                    parseMarchArrow(dic_march, resp.m_data.march.ruins[i]);
                }
            }
            else {
                resp.m_data.march = null;
            }

            // 出撃タスク
            List<object> list_task_sortie = dic["task_sortie"] as List<object>;
            // From here to return_unit the keys are indexed as literals without updating parsekey.
            ServerUtility.Parse_SIM_TaskSortieData(list_task_sortie, out resp.m_data.task_sortie);

            // 出撃済タスク数
            resp.m_data.sortie_count = Convert.ToInt32(dic["sortie_count"]);

            // 出撃単位数
            resp.m_data.sortie_unit = Convert.ToInt32(dic["sortie_unit"]);

            // 帰還状態
            List<object> task_return = dic["task_return"] as List<object>;
            ServerUtility.Parse_SIM_TaskReturnData(task_return, out resp.m_data.task_return);

            // 帰還単位数
            resp.m_data.return_unit = Convert.ToInt32( dic["return_unit"] );

            // 他都市タスク
            parsekey = "other_town_task";
            List<object> list_other_town_task = dic[parsekey] as List<object>;
            ServerUtility.Parse_SIM_OtherCityTask(list_other_town_task, out resp.m_data.other_town_task);

            // クエストデータ
            Dictionary<string, object> quest = dic["quest"] as Dictionary<string, object>;
            ServerUtility.Parse_SIM_QuestData(quest, out resp.m_data.quest);

            //救援行軍データ
            Dictionary<string, object> support = dic["support"] as Dictionary<string, object>;
            ServerUtility.Parse_SIM_SupportData(support, out resp.m_data.support);

            // skitデータ
            Dictionary<string, object> skit = dic["skit"] as Dictionary<string, object>;
            ServerUtility.Parse_SIM_SkitData(skit, out resp.m_data.skit);

			// 新着お知らせ件数情報
			if(dic.ContainsKey("news"))
			{
				Dictionary<string,object> dicnews = dic["news"] as Dictionary<string,object>;
				ServerUtility.Parse_SIM_News(dicnews,out resp.m_data.news);
			}

			// ブックマーク情報
			ServerUtility.Parse_SIM_Bookmarks(dic,out resp.m_data.bookmarks);

            // 基地リスト
            parsekey = "base_build";
            object objList_baseBuild;
            // The three base lists are optional. Unlike users and march, a missing list is never
            // set to null; the field is simply left as it was.
            if (dic.TryGetValue(parsekey, out objList_baseBuild)) {
                List<object> list_baseBuild = objList_baseBuild as List<object>;
                int iu_count = list_baseBuild.Count;
                resp.m_data.baseBuilds = new SIM_BaseBuild[iu_count];

                for (int i = 0; i < iu_count; i++) {
                    Dictionary<string, object> dic_baseBuild = list_baseBuild[i] as Dictionary<string, object>;

                    resp.m_data.baseBuilds[i] = new SIM_BaseBuild();
                    parseBaseBuild(dic_baseBuild, resp.m_data.baseBuilds[i]);
                }
            }

            // 基地リスト(アイテム削除)
            parsekey = "base_remove";
            object objList_baseRemove;
            if (dic.TryGetValue(parsekey, out objList_baseRemove)) {
                List<object> list_baseRemove = objList_baseRemove as List<object>;
                int iu_count = list_baseRemove.Count;
                resp.m_data.baseRemoves = new SIM_BaseBuild[iu_count];

                for (int i = 0; i < iu_count; i++) {
                    Dictionary<string, object> dic_baseRemove = list_baseRemove[i] as Dictionary<string, object>;

                    resp.m_data.baseRemoves[i] = new SIM_BaseBuild();
                    parseBaseBuild(dic_baseRemove, resp.m_data.baseRemoves[i]);
                }
            }

            // 地形リスト(アイテム削除)
            parsekey = "land_remove";
            object objLandRemove;
            if (dic.TryGetValue(parsekey, out objLandRemove)) {
                List<object> list_landRemove = objLandRemove as List<object>;
                int iu_count = list_landRemove.Count;
                resp.m_data.landRemoves = new SIM_BaseBuild[iu_count];

                for (int i = 0; i < iu_count; i++) {
                    Dictionary<string, object> dic_landRemove = list_landRemove[i] as Dictionary<string, object>;

                    resp.m_data.landRemoves[i] = new SIM_BaseBuild();
                    parseBaseBuild(dic_landRemove, resp.m_data.landRemoves[i]);
                }
            }

            // ミニマップ情報
            parsekey = "simple_map";
            // simple_map and its center_x and center_y are required. towns and towers inside it
            // are optional.
            Dictionary<string, object> simple_map = dic[parsekey] as Dictionary<string, object>;
            resp.m_data.smap = new SIM_SimpleMap();

            parsekey = "center_x";
            resp.m_data.smap.center_x = System.Convert.ToInt32( simple_map[parsekey] );

            parsekey = "center_y";
            resp.m_data.smap.center_y = System.Convert.ToInt32( simple_map[parsekey] );

            // ミニマップ（施設）
            parsekey = "towns";
            object objTowns;
            if ( simple_map.TryGetValue(parsekey, out objTowns) ) {
                List<object> list_town = objTowns as List<object>;
                int it_count = list_town.Count;
                resp.m_data.smap.towns = new SIM_SimpleMap.Town[it_count];
                for (int i=0; i<it_count; ++i) {
                    Dictionary<string, object> dic_town = list_town[i] as Dictionary<string, object>;

                    resp.m_data.smap.towns[i] = new SIM_SimpleMap.Town();

                    parsekey = "lx";
                    resp.m_data.smap.towns[i].lx = System.Convert.ToInt32( dic_town[parsekey] );

                    parsekey = "ly";
                    resp.m_data.smap.towns[i].ly = System.Convert.ToInt32( dic_town[parsekey] );

                    parsekey = "type";
                    resp.m_data.smap.towns[i].type = System.Convert.ToInt32( dic_town[parsekey] );
                }
            }

            // ミニマップ（闘技場）
            parsekey = "towers";
            // Reuses objTowns for the tower list. Towers carry only a position and no type.
            if (simple_map.TryGetValue(parsekey, out objTowns))
            {
                List<object> list_tower = objTowns as List<object>;
                int it_count = list_tower.Count;
                resp.m_data.smap.towers = new SIM_SimpleMap.Tower[it_count];
                for (int i = 0; i < it_count; ++i)
                {
                    Dictionary<string, object> dic_tower = list_tower[i] as Dictionary<string, object>;

                    resp.m_data.smap.towers[i] = new SIM_SimpleMap.Tower();

                    parsekey = "lx";
                    resp.m_data.smap.towers[i].lx = System.Convert.ToInt32(dic_tower[parsekey]);

                    parsekey = "ly";
                    resp.m_data.smap.towers[i].ly = System.Convert.ToInt32(dic_tower[parsekey]);
                }
            }

            //チュートリアルモード
            parsekey = "tutorial_mode";
            // tutorial_mode and tutorial_val are read last, so an exception in any earlier step
            // leaves both unset.
            resp.m_data.tutorial_mode = System.Convert.ToInt32(dic[parsekey]);

            //チュートリアルモードで使われる施設ID
            parsekey = "tutorial_val";
            resp.m_data.tutorial_val = System.Convert.ToInt32(dic[parsekey]);
        }
        catch (Exception e) {
			// The error text is the exception message, a colon, then the last key set, for example
			// "<message>:simple_map". This tells which key the failure came at, within the limits
			// described for parsekey.
			resp.error			= (e!=null) ? e.Message + ":" + parsekey : null;
        }
    }

    /// <summary>
    /// Turns a finished or failed request into a response. Parsing runs only when the request is
    /// done and has no error. In any other case resp.error is copied from req.error. A request that
    /// is not done and has no error therefore yields error null, which replaces the constructor's
    /// empty string.
    /// </summary>
    public static SimFieldMapResponse close(ServerWebRequest req)
    {
        var resp = new SimFieldMapResponse();

        if (req.isDone && req.error == null) {
            Parse(req.stReturn, resp);
        }
        else {
			resp.error			= req.error;
        }

        return resp;
    }
}

/// <summary>
/// Response for SimFieldMap. The constructor creates m_data up front so that Parse can write into
/// it without null checks.
/// </summary>
public class SimFieldMapResponse : CIResponse
{
    public SIM_FieldMapData	m_data;

    public SimFieldMapResponse()
    {
        res_code		= 0;
		error			= string.Empty;
		m_data			= new SIM_FieldMapData();
    }
}

public class SimFieldMapDetail
{
    /// <summary>
    /// Unlike SimFieldMap.getForm, this always sends field_id, negative values included.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
    {
        var url = ServerComWork.stBaseURL + "FieldMapDetail.do";

        var form = new WWWForm();
        form.AddField("field_id", field_id.ToString());

        return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFieldMapDetail, isTerminator);
    }

    //----------------------------------------------------------------------------------
    // レスポンスパーサ
    //----------------------------------------------------------------------------------
    public class Response : CIResponse
    {
        public SIM_FieldMapDetail m_Detail;

        public Response()
        {
            this.res_code	= 0;
            this.error		= string.Empty;
            m_Detail		= new SIM_FieldMapDetail();
        }

        /// <summary>
        /// Reads res_code directly instead of calling ServerUtility.CheckResultCode. On a nonzero
        /// code it stores the code and the prepared error_msg text and leaves m_Detail unfilled. If
        /// an exception occurs, res_code can stay 0 while error is set, so callers should check
        /// error as well as res_code.
        /// </summary>
        public void Parse(string jstr)
        {
            try {
                ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
                Dictionary<string, object> dic = json.parse();

                int iResult = Convert.ToInt32(dic["res_code"]);
                if (iResult != 0) {
                    res_code = iResult;
                    error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dic["error_msg"] ) );
                }
                else {
                    m_Detail.field_name			= Convert.ToString( dic["field_name"] );
                    m_Detail.type				= Convert.ToInt32( dic["type"] );
                    m_Detail.sub_type			= Convert.ToInt32( dic["sub_type"] );
                    m_Detail.lev				= Convert.ToInt32( dic["lev"] );
                    m_Detail.vari				= Convert.ToInt32( dic["vari"] );
                    m_Detail.field_x			= Convert.ToInt32( dic["field_x"] );
                    m_Detail.field_y			= Convert.ToInt32( dic["field_y"] );
                    m_Detail.fortress_max		= Convert.ToInt32( dic["fortress_max"] );
                    m_Detail.fortress_remain	= Convert.ToInt32( dic["fortress_remain"] );
                    m_Detail.is_sortie          = Convert.ToInt32( dic["is_sortie"] );
                    m_Detail.is_maneuver		= Convert.ToInt32( dic["is_maneuver"] );
                    m_Detail.is_reinforcement	= Convert.ToInt32( dic["is_reinforcement"] );
                    m_Detail.is_fortress_build	= Convert.ToInt32( dic["is_fortress_build"] );
                    m_Detail.is_fortress_destroy = Convert.ToInt32(dic["is_fortress_destroy"]);
                    m_Detail.is_land_remove		= Convert.ToInt32( dic["is_land_remove"] );
                    m_Detail.is_town_operate	= Convert.ToInt32( dic["is_town_operate"] );
					m_Detail.is_now_fortress_build = Convert.ToInt32(dic["is_now_fortress_build"]);
					m_Detail.is_now_fortress_destroy = Convert.ToInt32(dic["is_now_fortress_destroy"]);
					m_Detail.is_now_land_remove = Convert.ToInt32(dic["is_now_land_remove"]);
					// Each end time is read only when its matching is_now flag is nonzero.
					// Otherwise the key is not required and the field keeps its earlier value.
					if(m_Detail.is_now_fortress_build != 0)
					{
						m_Detail.fortress_build_tm = Convert.ToInt64(dic["fortress_build_tm"]);
					}
					if(m_Detail.is_now_fortress_destroy != 0)
					{
						m_Detail.fortress_destroy_tm = Convert.ToInt64(dic["fortress_destroy_tm"]);
					}
					if(m_Detail.is_now_land_remove != 0)
					{
						m_Detail.land_remove_tm = Convert.ToInt64(dic["land_remove_tm"]);
					}

                    // 施設建造物リスト
                    m_Detail.fortress_build = new TileTypeCount[5];
                    List<object> list_fb = dic["fortress_build"] as List<object>;
                    for (int i = 0; i < 5; i++) {
                        List<object> dic_fb = list_fb[i] as List<object>;
                        m_Detail.fortress_build[i] = new TileTypeCount();
                        TileTypeCount ttc = m_Detail.fortress_build[i];
                        ttc.id = Convert.ToInt32(dic_fb[0]);
                        ttc.count = Convert.ToInt32(dic_fb[1]);
                        ttc.count_max = Convert.ToInt32(dic_fb[2]);
                    }

                    // 遺跡ヒント
					if(dic.ContainsKey("ruins_hint"))
					{
						Dictionary<string, object> dic_rh = dic["ruins_hint"] as Dictionary<string, object>;
						m_Detail.ruins_hint.tx		= Convert.ToInt32( dic_rh["tx"] );
						m_Detail.ruins_hint.ty		= Convert.ToInt32( dic_rh["ty"] );
					}
					else
					{
						m_Detail.ruins_hint.tx		= -1;
						m_Detail.ruins_hint.ty		= -1;
					}

                    // タイルリスト
                    List<object> list_tiles = dic["tiles"] as List<object>;
                    // The tile list is required and is handed to a ServerUtility helper, which
                    // assigns m_Detail.tiles through its out parameter.
                    ServerUtility.Parse_SIM_TilesData(list_tiles, out m_Detail.tiles);

                    //道データ
                    ServerUtility.Parse_SIM_CityRoad(dic, out m_Detail.road);

                    // 開放エリア
                    List<object> list_areas = dic["areas"] as List<object>;

                    // Exactly 35 area values are read. A value outside 0 to 255 makes
                    // Convert.ToByte throw an OverflowException, and a shorter list throws on
                    // index.
                    byte[] areas = new byte[35];
                    for (int i = 0; i < 35; i++) {
                        areas[i] = Convert.ToByte(list_areas[i]);
                    }
                    // This stores the open areas through a static call outside m_Detail. It
                    // therefore takes effect as soon as this line runs, even if a later step of
                    // the parse throws.
                    CityAreaEx.SetOpen(areas);

                    // 見渡せる街範囲
                    m_Detail.valid_size.town_x0	= Convert.ToByte( dic["town_x0"] );
                    m_Detail.valid_size.town_x1	= Convert.ToByte( dic["town_x1"] );
                    m_Detail.valid_size.town_y0	= Convert.ToByte( dic["town_y0"] );
                    m_Detail.valid_size.town_y1	= Convert.ToByte( dic["town_y1"] );

                    // 地形情報
                    m_Detail.land_info = new SIM_FieldMapDetail.LandInfo();
                    Dictionary<string, object> land_info = dic["land_info"] as Dictionary<string, object>;
                    // hp is read only when hp_max exists, and both must then be present. The owner
                    // block depends on user_id in the same way, and the parent fields inside it
                    // depend on parent_id.
                    if( land_info.ContainsKey( "hp_max" ) ) {
                        m_Detail.land_info.hp     = Convert.ToInt32( land_info["hp"] );
                        m_Detail.land_info.hp_max = Convert.ToInt32( land_info["hp_max"] );
                    }
                    if( land_info.ContainsKey( "user_id" ) ) {
                        m_Detail.land_info.user_id      = Convert.ToInt32( land_info["user_id"] );
                        m_Detail.land_info.user_name    = Convert.ToString( land_info["user_name"] );
                        m_Detail.land_info.alliance_id  = Convert.ToInt32( land_info["alliance_id"] );
                        m_Detail.land_info.alliance_name= Convert.ToString( land_info["alliance_name"] );
                        if (land_info.ContainsKey("parent_id")) {
                            m_Detail.land_info.parent_id = Convert.ToInt32(land_info["parent_id"]);
                            m_Detail.land_info.parent_name = Convert.ToString(land_info["parent_name"]);
                        }
                    }
                }
            }
            catch (Exception e) {
                // res_code is left as it was, which is usually 0, so the error text alone signals
                // the failure.
                this.error = (e != null) ? e.Message : null;
            }
        }
    }
}

//----------------------------------------------------------------------------------
// フィールドマップの行軍表示
//----------------------------------------------------------------------------------
public class SimFieldMonsterView
{
    /// <summary>
    /// Parse here never assigns it, so the suffix its catch appends names no key.
    /// </summary>
    public static string parsekey = string.Empty;

    protected static string getURL()
    {
        string url = ServerComWork.stBaseURL + "MonsterViewMini.do";

        return url;
    }

    protected static WWWForm getForm(int field_id, bool isReinforce, bool isMonsterLair)
    {
        var form = new WWWForm();

        // The target id is sent only when above 0, so 0 and negative ids are both omitted. Each
        // flag is sent as "1" when true and left out entirely when false.
        if (field_id > 0) form.AddField("to_field_id", field_id.ToString());
        if (isReinforce) form.AddField("reinforcement", "1");
        if (isMonsterLair) form.AddField("monster_lair", "1");

        return form;
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, bool isReinforce, bool isMonsterLair)
    {
        var url = getURL();
        var form = getForm(field_id, isReinforce, isMonsterLair);

        return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFieldMonsterView, isTerminator);
    }

    /// <summary>
    /// Once the result code is 0, the whole reply goes to one helper. That helper assigns
    /// resp.m_data through an out parameter, replacing the instance made by the constructor.
    /// </summary>
    public static void Parse(string jstr, SimFieldMonsterViewResponse resp)
    {
        try {
            ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> dic = json.parse();

            if (ServerUtility.CheckResultCode(dic, resp) != 0) return;


            ServerUtility.Parse_SIM_MonsterViewMini(dic, out resp.m_data);
        }
        catch (Exception e) {
			// Same error format as SimFieldMap.Parse: the exception message, then a colon and the
			// parsekey value.
			resp.error			= (e!=null) ? e.Message + ":" + parsekey : null;
        }
    }
}

public class SimFieldMonsterViewResponse : CIResponse
{
    // マップ表示データ
    public SIM_MonsterViewMini m_data;

    /// <summary>
    /// m_data starts as an empty instance, so it is never null even when parsing stops early.
    /// </summary>
    public SimFieldMonsterViewResponse()
    {
        res_code		= 0;
		error			= string.Empty;
		m_data			= new SIM_MonsterViewMini();
    }
}

// 施設建造追加API
public class SimFortressBuild
{
    //----------------------------------------------------------------------------------
    // リクエスト

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int type)
    {
        // Sends both field_id and type on every call, with no range check on either.
        var url = ServerComWork.stBaseURL + "FortressBuild.do";

        var form = new WWWForm();
        form.AddField("field_id", field_id.ToString());
        form.AddField("type", type.ToString());

        return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);
    }


    //----------------------------------------------------------------------------------
    // レスポンスパーサ
    //----------------------------------------------------------------------------------
    public class Response : CIResponse
    {
        /// <summary>
        /// The time value from the reply's "tm" key, read only on success. It stays 0 after an
        /// error code or an exception.
        /// </summary>
        public long m_Time;
        public Response()
        {
            this.res_code = 0;
            this.error = string.Empty;
        }

        public void Parse(string jstr)
        {
            try {
                ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
                Dictionary<string, object> dic = json.parse();

                // A nonzero code stores the code and the prepared error_msg text. On an exception
                // only error is set, and res_code stays 0.
                int iResult = Convert.ToInt32(dic["res_code"]);
                if (iResult != 0) {
                    this.res_code = iResult;
                    this.error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dic["error_msg"] ) );
                }
                else {
                    this.m_Time = Convert.ToInt64( dic["tm"] );
                }   
            }
            catch (Exception e) {
                this.error = (e != null) ? e.Message : null;
            }
        }
    }
}
