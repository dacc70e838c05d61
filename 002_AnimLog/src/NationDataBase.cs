//
// master_nation.bin
//
public class NationDataBase {
	public class Nation {
		public int id = 0;
		/// <summary>
		/// "none" is the placeholder name until table data fills it.
		/// </summary>
		public string name = "none";
	};
	/// <summary>
	/// Stays null on worlds without nations; AppGlobal.IsEnableNvNMode tests it for null.
	/// </summary>
	public NationDataBase.Nation[] nation = null;
}
