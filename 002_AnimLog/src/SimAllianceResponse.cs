/*
 * Parses a full alliance record into a SIM_Alliance. The nested "resource" object goes through
 * ServerUtility.Parse_SIM_ResourceData, the scalar fields are converted one by one, and three
 * relation lists are built by ParseAllianceListInfo. Every scalar key is read by indexer and must
 * be present, so one missing key aborts Parse with KeyNotFoundException and leaves data partly
 * filled. The relation lists tolerate absent keys, and the two relation types are read through
 * ServerUtility.ToInt32 instead of the indexer.
 */
using System;
using System.Collections.Generic;


public class SimAllianceResponse : CIResponse
{
    public SIM_Alliance data;

    public
    SimAllianceResponse()
    {
        res_code = 0;
        error = string.Empty;
    }


    public
    void Parse( Dictionary<string, Object> dict )
    {
        data = new SIM_Alliance();

        // If "resource" is missing the indexer throws before any other field is set; a value that
        // is not a dictionary passes null to the shared parser.
        Dictionary<string, Object>  _op_dic       = dict["resource"] as Dictionary<string, Object>;
        ServerUtility.Parse_SIM_ResourceData( _op_dic, out data.resource );
        data.name              = System.Convert.ToString ( dict["name"] );
        data.alliance_id       = System.Convert.ToInt32  ( dict["alliance_id"] );
        data.leader_user_id    = System.Convert.ToInt32  ( dict["leader_user_id"] );
        data.leader_name       = System.Convert.ToString ( dict["leader_name"] );
        data.level             = System.Convert.ToInt32  ( dict["level"] );
        data.member_num        = System.Convert.ToInt32  ( dict["member_num"] );
        data.member_max        = System.Convert.ToInt32  ( dict["member_max"] );
        // The _m100 fields are stored as the raw integers received; no scaling is applied here.
        data.exp_bonus_m100    = System.Convert.ToInt32  ( dict["exp_bonus_m100"] );
        data.material_bonus_m100 = System.Convert.ToInt32( dict["material_bonus_m100"] );
        // Donation and score values are read as 64-bit integers. The other counters are 32-bit,
        // and Convert.ToInt32 throws OverflowException on a value outside int range.
        data.donation_now      = System.Convert.ToInt64  ( dict["donation_now"] );
        data.donation_next     = System.Convert.ToInt64  ( dict["donation_next"] );
        data.score             = System.Convert.ToInt64  ( dict["score"] );
        data.rank              = System.Convert.ToInt32  ( dict["rank"] );
        data.comment           = System.Convert.ToString ( dict["comment"] );
        data.is_recruit        = System.Convert.ToInt32  ( dict["is_recruit"] );
        data.is_my_alliance    = System.Convert.ToInt32  ( dict["is_my_alliance"] );
        data.master_alliance_id          = System.Convert.ToInt32  ( dict["master_alliance_id"] );
        data.master_alliance_name        = System.Convert.ToString ( dict["master_alliance_name"] );
        data.state             = System.Convert.ToInt32  ( dict["state"] );
        data.state_msg         = System.Convert.ToString ( dict["state_msg"] );
        data.button_msg        = System.Convert.ToString ( dict["button_msg"] );
        data.dialog_msg        = System.Convert.ToString ( dict["dialog_msg"] );
        data.state_2           = System.Convert.ToInt32  ( dict["state_2"] );
        data.state_2_msg       = System.Convert.ToString ( dict["state_2_msg"] );
        data.button_2_msg      = System.Convert.ToString ( dict["button_2_msg"] );
        data.dialog_2_msg      = System.Convert.ToString ( dict["dialog_2_msg"] );
        data.join_req_alliance_id= System.Convert.ToInt32( dict["join_req_alliance_id"] );
        data.slave_num         = System.Convert.ToInt32  ( dict["slave_num"] );
        data.slave_member_num  = System.Convert.ToInt32  ( dict["slave_member_num"] );
        data.nation            = System.Convert.ToInt32  ( dict["nation"] );
        data.nation_message    = System.Convert.ToString ( dict["nation_message"] );
        data.bbs_state         = System.Convert.ToInt32  ( dict["bbs_state"] );
        data.bbs_state_msg     = System.Convert.ToString  ( dict["bbs_state_msg"] );
        data.bbs_button_msg    = System.Convert.ToString  ( dict["bbs_button_msg"] );
        data.bbs_dialog_msg    = System.Convert.ToString  ( dict["bbs_dialog_msg"] );

        // Each list comes back null, not empty, when its key is missing or its list has no
        // entries, so readers of these arrays must check for null.
        data.friendly_list	  = ParseAllianceListInfo( dict, "al_relation_friendly" );
        data.inviolability_list = ParseAllianceListInfo( dict, "al_relation_inviolability" );
        data.enemy_list	  = ParseAllianceListInfo( dict, "al_relation_enemy" );

        // These two use ServerUtility.ToInt32 with the key and 0 rather than the direct indexer
        // used above.
        data.relation_type = ServerUtility.ToInt32(dict, "relation_type", 0);
        data.master_relation_type = ServerUtility.ToInt32(dict, "master_relation_type", 0);
    }
    /// <summary>
    /// Builds an array of alliance id and name pairs from the list stored under _name. A key
    /// holding a non-list value makes _data_list null, so Count throws. foreach casts every element
    /// to a dictionary and throws InvalidCastException on anything else, and a null element passes
    /// the cast but fails on its first lookup. Example: a list of two entries yields a two-element
    /// array, with _idx ending at 2.
    /// </summary>
    private SIM_AllianceListInfo[] ParseAllianceListInfo( Dictionary<string,Object> _sim_top_dic, string _name )
    {
        if( _sim_top_dic.ContainsKey( _name ) )
        {
            List<Object> _data_list = _sim_top_dic[_name] as List<Object>;
            if( _data_list.Count > 0 ) 
            {
                SIM_AllianceListInfo [] _ret = new SIM_AllianceListInfo [_data_list.Count];
                int _idx = 0;

                foreach( Dictionary<string,Object> _sim_dict in _data_list )
                {
                    SIM_AllianceListInfo _sim_data = new SIM_AllianceListInfo();

                    _sim_data.alliance_id  = System.Convert.ToInt32 ( _sim_dict["alliance_id"] );
                    // The name is read from the key "alliance_name", while the id key is plain
                    // "alliance_id".
                    _sim_data.name         = System.Convert.ToString( _sim_dict["alliance_name"] );
                    _ret[_idx] = _sim_data;
                    _idx++;
                }
                return _ret;
            }
        }
        return null;
    }

}
