/// <summary>
/// The symbol names of the multi-language table: each public ushort constant is named after a
/// row's symbol (the row's key) and holds its row number; MLTable.GetString(string) finds a row
/// by that name, and an unknown name gives an empty string.
/// </summary>
public static class MLSymbol
{
	// The labels of the error dialog's OK and Cancel buttons (see MultiLanguageTableLoader).
	public const ushort ML_OK = 849;
	public const ushort ML_Cancel = 850;
}
