//
// master_commander_command.bin
//
public class CommanderCommandDataBase {
	public class Command {
		public int id = 0;
		/// <summary>
		/// "none" is the placeholder name until table data fills it.
		/// </summary>
		public string name = "none";
		/// <summary>
		/// Description; "&lt;val_00&gt;" is replaced with the command's rate.
		/// </summary>
		public string desc = string.Empty;
	};
	//テーブル参照用テーブル作成用
	public CommanderCommandDataBase.Command[] commands = null;
}
