/*
 * Read-only view over one shop pack record that turns its three purchase slots into index-based
 * lookups. Each getter maps index 0, 1 or 2 to the matching g1, g2 or g3 field, and any other
 * index falls back to the first slot. GetOwnPoint combines a slot's type with the shared resource
 * holder, and Drawable uses the player level given at Init. Drawable, DiableMessage,
 * IsEffectSceneShort and TutorialPack build on these getters to decide availability, disable text
 * and effect length. Init must be called before any getter, because every getter reads m_Pack.
 */
using UnityEngine;

public class ShopPackData {

	/// <summary>
	/// Values 0, 1 and 2, returned as plain ints by GetIconImage.
	/// </summary>
	public enum ICONIMAGE {
		ICON_TICKET	= 0,
		ICON_CRYSTAL,
		ICON_CP,
	};

	// The type of a purchase option (GetType), GameDef.GACHA_TYPE_*.
	public enum PACK_BUTTON_TYPE {
		TICKET			= GameDef.GACHA_TYPE_TICKET,
		CRYSTAL			= GameDef.GACHA_TYPE_CRYSTAL,
		CP				= GameDef.GACHA_TYPE_CP,
		SPECIAL_TICKET	= GameDef.GACHA_TYPE_EX,
		SPECIAL_DIG		= GameDef.GACHA_TYPE_SECRET,
		CP_TICKET		= GameDef.GACHA_TYPE_CP_AND_TICKET,
	};


	/// <summary>
	/// Supplies the crystal and cp totals that GetOwnPoint compares against a slot's price.
	/// </summary>
	public Shop.ResourceHolder	m_Resource;
	protected SIM_ShopPack		m_Pack;
	/// <summary>
	/// Player level compared against pack.level in Drawable.
	/// </summary>
	protected int 				m_actplay_level;
	
	public ShopPackData()
	{
	}

	//=========================================================================
	public void Init(int index, SIM_ShopPackGacha data, Shop.ResourceHolder resource, int actplay_level)
	{
		// index must be within data.packs; the chosen pack is stored, not the whole list.
		m_Pack = data.packs[index];
		m_Resource = resource;
		m_actplay_level = actplay_level;
	}

	//=========================================================================
	public void Init(SIM_ShopPack data, Shop.ResourceHolder resource, int actplay_level)
	{
		m_Pack = data;
		m_Resource = resource;
		m_actplay_level = actplay_level;
	}

	public SIM_ShopPack pack { get {return m_Pack;} }

	//=========================================================================
	public int GetType(int index)
	{
		// The shared slot pattern: 0, 1 and 2 pick g1, g2 and g3, and any other value reads g1.
		// For example, GetType(5) returns g1_type.
		switch (index) {
		case 0:
		default:
			return pack.g1_type;
		case 1:
			return pack.g2_type;
		case 2:
			return pack.g3_type;
		}
	}


	//=========================================================================
	public int GetTicketType(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_ticket_type;
		case 1:
			return pack.g2_ticket_type;
		case 2:
			return pack.g3_ticket_type;
		}
	}

	//=========================================================================
	public int GetPoint(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_point;
		case 1:
			return pack.g2_point;
		case 2:
			return pack.g3_point;
		}
	}

	//=========================================================================
	public int GetBasePoint(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_point_base;
		case 1:
			return pack.g2_point_base;
		case 2:
			return pack.g3_point_base;
		}
	}

	//=========================================================================
	public int GetSubPoint(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_point_sub;
		case 1:
			return pack.g2_point_sub;
		case 2:
			return pack.g3_point_sub;
		}
	}

	//=========================================================================
	public string Name { get {return pack.name;} }

	//=========================================================================
	public string Image { get {return pack.image;} }

	//=========================================================================
	public string InfoMessage { get {return pack.message;} }

	//=========================================================================
	public string TermMessage { get {return pack.term_message;} }

	//=========================================================================
	public string GetButtonName(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_button_name;
		case 1:
			return pack.g2_button_name;
		case 2:
			return pack.g3_button_name;
		}
	}

	//=========================================================================
	public string GetTicketName(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_ticket_name;
		case 1:
			return pack.g2_ticket_name;
		case 2:
			return pack.g3_ticket_name;
		}
	}

	//=========================================================================
	public int GetOwnPoint(int index)
	{
		// Picks the balance that matches the slot's type: 2 gives crystal, 3 and 8 give cp, and 1
		// or any other type gives the slot's ticket count from the pack data. The resource holder
		// is only read for types 2, 3 and 8.
		switch (GetType(index)) {
		case 1:
		default:
			return GetTicketNum(index);
		case 2:
			return m_Resource.Resource.crystal;
		case 3:
		case 8:
			return m_Resource.Resource.cp;
		}
	}

	//=========================================================================
	public int GetTicketNum(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_ticket_num;
		case 1:
			return pack.g2_ticket_num;
		case 2:
			return pack.g3_ticket_num;
		}
	}

	//=========================================================================
	public int GetIconImage(int index)
	{
		// Type 2 gets the crystal icon and type 3 the CP icon; any other type gets the ticket
		// icon.
		switch (GetType(index)) {
		case 1:
		case 4:
		case 5:
		default:
			return (int)ICONIMAGE.ICON_TICKET;
		case 2:
			return (int)ICONIMAGE.ICON_CRYSTAL;
		case 3:
			return (int)ICONIMAGE.ICON_CP;
		}
	}

	//=========================================================================
	public bool Drawable()
	{
		// Level is checked first: when the player level is below pack.level, the pack is hidden no
		// matter what its status is. Statuses 2 and 3 also block it.
		if (m_actplay_level < pack.level) {
			return false;
		}
		if (pack.status == 2) {
			return false;
		}
		if (pack.status == 3) {
			return false;
		}
		return true;
	}

	//=========================================================================
	public bool Drawable(int index)
	{
		if (Drawable() == false) {
			return false;
		}
		// Adds the affordability check. For example, a slot priced 300 crystal with 250 crystal
		// owned gives false.
		return (GetOwnPoint(index) >= GetPoint(index));
	}

	//=========================================================================
	public string DiableMessage()
	{
		// Status 2 returns string table entry 1737 with [VALUE_01] replaced by pack.level, and
		// status 3 returns entry 1738. Any other status returns null, so callers must handle null.
		string result = null;
		if (pack.status == 2) {
			string base_message = MLTable.GetString((ushort)1737);
			base_message = base_message.Replace("[VALUE_01]", pack.level.ToString());
			result = base_message;
		}
		if (pack.status == 3) {
			result = MLTable.GetString((ushort)1738);
		}
		return result;
	}

	//=========================================================================
	public bool IsEffectSceneShort(int index)
	{
		// True only for type 1 with ticket type 1, or for type 2; every other case is false.
		switch (GetType(index)) {
		case 1:
			if (GetTicketType(index) == 1) {
				return true;
			}
			return false;
		case 2:
			return true;
		default:
			return false;
		}
	}

	//=========================================================================
	public int GetDrawCount(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_multi_num;
		case 1:
			return pack.g2_multi_num;
		case 2:
			return pack.g3_multi_num;
		}
	}

	public int GetCardNum(int index)
	{
		switch (index) {
		case 0:
		default:
			return pack.g1_card_num;
		case 1:
			return pack.g2_card_num;
		case 2:
			return pack.g3_card_num;
		}
	}

	//=========================================================================
	public bool TutorialPack(int index = 0)
	{
		// Needs all three: type 1, ticket type 1, and a slot that is both drawable and affordable.
		// Index defaults to the first slot.
		if (GetType(index) == 1 && GetTicketType(index) == 1 && Drawable(index)) {
			return true;
		}
		return false;
	}

	//=========================================================================
	public bool IsDungeonPack()
	{
		// True only for the eight listed pack ids; any other id is false.
		switch (pack.id)
		{
		case 101000:
		case 102000:
		case 103000:
		case 104000:
		case 105000:
		case 106000:
		case 107000:
		case 108000:
			return true;
		}
		return false;
	}
};
