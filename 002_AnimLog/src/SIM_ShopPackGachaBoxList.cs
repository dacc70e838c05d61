/// <summary>
/// Holds a parsed box gacha listing: player counters, the pack array, overall remain and first
/// counts, a reset flag, and per-monster entries.
/// </summary>
public class SIM_ShopPackGachaBoxList
{
	public SIM_ResourceData resource;
	public int actplay_level;
	public int monster_now;
	public int monster_max;
	public SIM_ShopPack[] packs;
	public int all_remain;
	public int all_first_num;
	public int can_reset;
	public SIM_BoxGachaMonster[] monsters;

	public class SIM_BoxGachaMonster
	{
		public SIM_Monster monster;
		public int is_new;
		public int remain;
		public int first_num;
	}
}
