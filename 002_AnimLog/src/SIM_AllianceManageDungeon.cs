/// <summary>
/// One page of the dungeons held by an alliance, with the counts per dungeon level.
/// </summary>
public class SIM_AllianceManageDungeon
{
	public class Dungeon
	{
		public int		field_id;
		public int		dungeon_id;
		public string	name;
		public int		level;
		public int		lx;
		public int		ly;
	}

	/// <summary>
	/// How many dungeons of one level the group and the player hold.
	/// </summary>
	public class Level
	{
		public int		level;
		public int		group_num;
		public int		my_num;
	}

	/// <summary>
	/// Nonzero when the viewer may release dungeons.
	/// </summary>
	public int			release_enable;
	public int			page;
	public int			page_max;
	public Dungeon[]	dungeons;
	public Level[]		levels;
	public int			dungeon_total;
	public int			my_dungeon_total;
}
