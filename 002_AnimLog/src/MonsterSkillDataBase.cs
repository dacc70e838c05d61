//
// master_monster_skill.bin
//
public class MonsterSkillDataBase {
	public class Skill {
		public int id = 0;
		/// <summary>
		/// "none" is the placeholder name until table data fills it; the skill selector hides a
		/// skill whose name is still "none".
		/// </summary>
		public string name = "none";
		/// <summary>
		/// Description; "&lt;val_00&gt;" is replaced with the skill's rate and "&lt;BR&gt;" marks a line break.
		/// </summary>
		public string desc = string.Empty;
	};
	/// <summary>
	/// Skill level caps by awake experience. A row applies from its exp upward, so rows are
	/// expected in ascending exp order. max is the cap of the first skill slot, max_2 to max_5
	/// those of slots two to five.
	/// </summary>
	public class Level {
		public int exp = 0;
		public int max = 10;
		public int max_2 = 10;
		public int max_3 = 10;
		public int max_4 = 10;
		public int max_5 = 10;
	};
	//テーブル参照用テーブル作成用
	public MonsterSkillDataBase.Skill[] skills = null;
	public MonsterSkillDataBase.Level[] levels = null;
}
