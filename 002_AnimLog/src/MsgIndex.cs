/// <summary>
/// Row numbers of the multi-language table by message name: each constant is named after a message
/// (group_screen_number) and holds the row MLTable.GetString(ushort) reads, the name's last number.
/// </summary>
public static class MsgIndex
{
	// The present's skill-level label (PresentListItemScript).
	public const ushort ctl_101_1723 = 1723;
	// The five job names of the history book, by job id 1 to 5 (ProfileHistoryWindowItemScript).
	public const ushort uhb_100_2358 = 2358;
	public const ushort uhb_100_2359 = 2359;
	public const ushort uhb_100_2360 = 2360;
	public const ushort uhb_100_2361 = 2361;
	public const ushort uhb_100_2362 = 2362;
	// The alliance post names for roles 0, 2 and 1 (ProfileHistoryWindowItemScript).
	public const ushort uhb_110_1850 = 1850;
	public const ushort uhb_110_1851 = 1851;
	public const ushort uhb_110_1852 = 1852;
}
