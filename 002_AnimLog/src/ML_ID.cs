/// <summary>
/// Row numbers of the multi-language table (MLTable.GetString) used by the shop. The code states
/// none of these rows, so they are numbered in the order the shop first uses them; the table file
/// must hold these texts at these rows.
/// </summary>
public static class ML_ID
{
	public const ushort COMMON_MESSAGE_POP_RE_WINDOW			= 0;	// the box was refilled
	public const ushort SHOP_REFRESH_CONFIRM					= 1;	// refresh the lineup?
	public const ushort SHOP_REFRESH_COMPLETE					= 2;	// the lineup was refreshed
	public const ushort SIM_SHOP_MESSAGE_043					= 3;	// draw [VALUE_02] cards for [VALUE_01] [TICKET_01]?
	public const ushort SIM_COLLECTION_SELL_CONFIRM				= 4;	// sell [MONSTER_01] for [VALUE_01] CP?
	public const ushort SIM_COLLECTION_RETURN_CP_OK				= 5;	// sold [MONSTER_01] for [VALUE_01] CP
	public const ushort SIM_SHOP_MESSAGE_027					= 6;	// draw with [VALUE_01] [TICKET_01] and [VALUE_02] CP?
	public const ushort SIM_SHOP_TUTORIAL_RESULT_CARD_ITEM		= 7;	// tutorial: the card drawn
	public const ushort SIM_SHOP_MESSAGE_061					= 8;	// the draw buttons changed
	public const ushort COMMON_ARROW							= 9;	// arrow between old and new
	public const ushort SIM_SHOP_MESSAGE_064					= 10;	// new button: [VALUE_01] cards [VALUE_02]
	public const ushort SIM_SHOP_COLLEDCTION					= 11;	// [VALUE_01] cards
}
