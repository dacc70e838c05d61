/*
 * Parses the alliance relation response into three arrays, one for each relation list key
 * (friendly, inviolability, enemy). Each entry is built by the AllianceDetail constructor from one
 * dictionary. When a list's key is absent or the list holds no entries, that field is set to null
 * rather than an empty array, so readers of the three fields must check for null. Parse always
 * returns true.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// アライアンス 関係団一覧レスポンス
/// </summary>
public class SimAllianceManageRelationResponse : CIResponse
{
	public SimAllianceManageRelationResponse()
	{
		this.res_code	= 0;
		this.error		= string.Empty;
	}

	/// <summary>
	/// アライアンスの詳細
	/// </summary>
	public class AllianceDetail
	{
		public int		index;
		public int		alliance_id;
		public int		nation_id;
		public int		level;
		public int		member_num;
		public int		field_x;
		public int		field_y;
		public string	name;
		public bool		is_valid;

		/// <summary>
		/// Copies one entry and renames the server keys: idx becomes index, nation becomes
		/// nation_id, lx and ly become field_x and field_y. All of these keys are required.
		/// </summary>
		public AllianceDetail(Dictionary<string, object> _dic)
		{
			this.index			= System.Convert.ToInt32(_dic["idx"]);
			this.alliance_id	= System.Convert.ToInt32(_dic["alliance_id"]);
			this.nation_id		= System.Convert.ToInt32(_dic["nation"]);
			this.level			= System.Convert.ToInt32(_dic["level"]);
			this.field_x		= System.Convert.ToInt32(_dic["lx"]);
			this.field_y		= System.Convert.ToInt32(_dic["ly"]);
			this.member_num		= System.Convert.ToInt32(_dic["member_num"]);
			this.name			= System.Convert.ToString(_dic["name"]);
			// is_valid is true only when del_flg is 0; for example, del_flg 1 gives false.
			this.is_valid		= System.Convert.ToInt32(_dic["del_flg"]) == 0;
		}
	}

	/// <summary>
	/// 友好前線
	/// </summary>
	public AllianceDetail[]	friendship_list;

	/// <summary>
	/// 一蓮托生
	/// </summary>
	public AllianceDetail[]	inviolable_list;

	/// <summary>
	/// 敵対
	/// </summary>
	public AllianceDetail[]	opposition_list;

	/// <summary>
	/// 指定したリスト名からアライアンスの詳細情報リストを出力します。
	/// </summary>
	/// <param name="_dic">レスポンスdic。</param>
	/// <param name="_name">パーズするリスト名。</param>
	/// <returns>パーズしたアライアンスの詳細情報リスト 見つからないならnull。</returns>
	protected AllianceDetail[] ParseList(Dictionary<string, object> _dic, string _name)
	{
		if (_dic.ContainsKey(_name))
		{
			List<object> list = _dic[_name] as List<object>;			
			if (list.Count > 0)
			{
				AllianceDetail[] detail_array = new AllianceDetail[list.Count];
				int loop_counter = 0;
				// The typed foreach casts each element to a dictionary, so an element of any other
				// type throws InvalidCastException.
				foreach (Dictionary<string, object> detail_value in list)
				{
					AllianceDetail detail = new AllianceDetail(detail_value);
					detail_array[loop_counter] = detail;
					++loop_counter;
				}
				return detail_array;
			}
		}
		return null;
	}

	public bool Parse(Dictionary<string, object> _dic)
	{
		// Each call overwrites its field, so a list missing from this response clears any array
		// left over from an earlier parse.
		this.friendship_list = ParseList(_dic, "al_relation_friendly");

		this.inviolable_list = ParseList(_dic, "al_relation_inviolability");

		this.opposition_list = ParseList(_dic, "al_relation_enemy");

		return true;
	}
}
