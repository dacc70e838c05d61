//
// master_officer_effect.bin
//
public class OfficerEffectDataBase {
	public class OfficerEffect {
		public int id = 0;
		/// <summary>
		/// "none" is the placeholder name until table data fills it.
		/// </summary>
		public string name = "none";
		/// <summary>
		/// Description; "&lt;BR&gt;" marks a line break.
		/// </summary>
		public string desc = string.Empty;
	};
	//テーブル参照用テーブル作成用
	public OfficerEffectDataBase.OfficerEffect[] officer_effects = null;
}
