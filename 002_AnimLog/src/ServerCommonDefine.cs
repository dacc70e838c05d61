//
// commondefines.bin
//
public class ShopItemPrice {
	/// <summary>
	/// Each price starts at zero until a value is loaded into it.
	/// </summary>
	public int build_additional_reserve = 0;
	public int build_finish_immediate = 0;
	public int status_reset = 0;
	public int battle_return_immediate = 0;
}
/// <summary>
/// All three strings start as null, not empty, so readers should check them before use.
/// </summary>
public class BBSTemplate {
	public string replace = null;
	public string btn_msg = null;
	public string msg = null;
}


//
// master_monster.bin
//
public class MonsterDataBase {
	/// <summary>
	/// One monster row; name defaults to "none", and every numeric field defaults to zero.
	/// </summary>
	public class Monster {
		public int id = 0;
		public string name = "none";
		public int rarity = 0;	// Rarity
		public int variation = 0;
		public int race = 0;
		public int size = 0;
		public int growth = 0;
		public int cost = 0;
		public int range = 0;
		public int card_direction = 0;	// card_direction
		public int card_move_type = 0;
		public int card_attack_type = 0;
		public int is_auction = 0;
		public int t_id = 0;
		public int edi_t_id = 0;
		public int orb_type = 0;
	};
	/// <summary>
	/// An id and name pair; name falls back to "none".
	/// </summary>
	public class Race {
		public int id = 0;
		public string name = "none";
	};
	public class Growth {
		public int id = 0;
		public string name = "none";
	};
	//テーブル参照用テーブル作成用
	public MonsterDataBase.Monster[] monsters = null;
	/// <summary>
	/// Like monsters, these arrays stay null until they are filled, so lookups must check for null
	/// before indexing.
	/// </summary>
	public MonsterDataBase.Race[] races = null;
	public MonsterDataBase.Growth[] growths = null;
}


//
// master_commander.bin
//
public class CommanderDataBase {
	/// <summary>
	/// One commander row; card_direction is stored as an int rather than as the DIRECTION enum.
	/// </summary>
	public class Commander {
		public int id = 0;
		public string post_name = "none";
		public int rarity = 0;
		public int card_direction = 0;
		public int t_id = 0;
	};
	// card_direction: the way the commander's card art faces.
	public enum DIRECTION {
		/// <summary>
		/// LEFT is 0 and RIGHT is 1 by default enum numbering, so an unset card_direction of 0
		/// reads as LEFT.
		/// </summary>
		LEFT,
		RIGHT,
	};
	//テーブル参照用テーブル作成用
	public CommanderDataBase.Commander[] commanders = null;
}


//
// master_officer.bin
//
public class OfficerDataBase {
	/// <summary>
	/// Same shape as a commander row, but without card_direction.
	/// </summary>
	public class Officer {
		public int id = 0;
		public string post_name = "none";
		public int rarity = 0;
		public int t_id = 0;
	};
	//テーブル参照用テーブル作成用
	public OfficerDataBase.Officer[] officers = null;
}
