/// <summary>
/// Helpers for the paid currency (CP). TICKET_TYPE names the purchase option types of a pack
/// (ShopPackData.GetType, the g1_type..g3_type of SIM_ShopPack) that the CP checks look at; they
/// are ints like the types they are compared with, GameDef.GACHA_TYPE_*.
/// </summary>
public static class CPUtil
{
	public static class TICKET_TYPE
	{
		// No option in this slot.
		public const int NONE					= GameDef.GACHA_TYPE_NONE;
		// Paid with CP only.
		public const int CP						= GameDef.GACHA_TYPE_CP;
		// Paid with tickets and CP together (GetPoint tickets, GetSubPoint CP).
		public const int MIXED_TICKET_FOR_CUTIN	= GameDef.GACHA_TYPE_CP_AND_TICKET;
	}
}
