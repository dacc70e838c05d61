/// <summary>
/// One unit (deck): its commander slot and monster slots by card unique id, its deck number and
/// the field it is in.
/// </summary>
public class SIM_MonsterUnit
{
	/// <summary>
	/// One card slot of the unit; uniq_id 0 or less is an empty slot. posmask holds the
	/// positions the card stands on.
	/// </summary>
	public class Monster
	{
		public long		uniq_id;		// カードのユニークID
		public int		posmask;		// 配置位置のビット
	}

	public Monster		commander;		// 将軍の枠
	public Monster[]	monsters;		// モンスターの枠
	public int			deck_idx;		// デッキ番号 (0から)
	public int			field_id;		// いるフィールドID
}
