/// <summary>
/// Texts of the status screens for action-game items. Item names, descriptions and effect texts
/// come from the multi-language table by symbol: ITEM_NAME_{id}, ITEM_DESC_{id} and
/// ITEM_EFFECT_{id} (an unknown symbol gives an empty string); the level lines use the table's
/// "Lv[VAL]" row (1910) and the equip label (1949).
/// </summary>
public class StatusUtil
{
	private const ushort TEXT_LEVEL			= 1910;		// Lv[VAL]
	private const ushort TEXT_EQUIP_LEVEL	= 1949;		// 装備レベル

	public static string GetItemName(int item_id)
	{
		return MLTable.GetString("ITEM_NAME_" + item_id);
	}

	public static string GetItemDescription(int item_id)
	{
		return MLTable.GetString("ITEM_DESC_" + item_id);
	}

	/// <summary>
	/// The text of effect id, with "｛数値｝" where the value goes.
	/// </summary>
	public static string GetEffectDescription(int effect_id)
	{
		return MLTable.GetString("ITEM_EFFECT_" + effect_id);
	}

	/// <summary>
	/// The item's level out of its maximum, e.g. "Lv3/10".
	/// </summary>
	public static string MakeItemLevelString(SIM_ItemList item)
	{
		return MLTable.GetString(TEXT_LEVEL).Replace("[VAL]", item.level.ToString() + "/" + item.max_level.ToString());
	}

	/// <summary>
	/// The experience towards the next level, e.g. "120/300".
	/// </summary>
	public static string MakeItemExpString(SIM_ItemList item)
	{
		return item.exp.ToString() + "/" + item.next_exp.ToString();
	}

	/// <summary>
	/// The level needed to equip the item; with_label puts the equip label before it.
	/// </summary>
	public static string MakeItemEquipLevelString(SIM_ItemList item, bool with_label)
	{
		string level = MLTable.GetString(TEXT_LEVEL).Replace("[VAL]", item.equip_level.ToString());
		return with_label ? MLTable.GetString(TEXT_EQUIP_LEVEL) + " " + level : level;
	}
}
