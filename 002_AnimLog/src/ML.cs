/// <summary>
/// Row numbers of the multi-language table (MLTable.GetString), grouped by the sheet they come
/// from. The code states none of these rows, so they are numbered in the order they are used
/// (callers taken by file name); the table file must hold these texts at these rows.
/// </summary>
public static class ML
{
	// The system message sheet.
	public static class SCH_SYSTEMMESSAGE
	{
		public const ushort MSG00274 = 0;	// report this as inappropriate to the operators?
		public const ushort MSG00275 = 1;	// reported as inappropriate to the operators
	}

	// The texts of generic windows.
	public static class GenericWindow
	{
		public const ushort crossmap_popup_text = 2;
	}

	public const ushort SYSTEM_MESSAGE_BOX_TIME_LIMIT = 3;
	public const ushort SYSTEM_STORE_TRANSACTION_UNIT = 4;
}
