/// <summary>
/// Message about officers whose term ended, with the officers it names.
/// </summary>
public class SIM_OfficerMessage
{
	public class Officer
	{
		public int		id;		// 内政官ID
		public string	name;	// 名前
	}

	public string		msg;		// メッセージ ("<BR>" は改行)
	/// <summary>
	/// Left null when the reply's officer list is empty.
	/// </summary>
	public Officer[]	officer;
}
