/// <summary>
/// A selection pack offered on entering the town: the candidates and how many of them, at what
/// CP, may be held.
/// </summary>
public class SIM_CitySelection
{
	/// <summary>
	/// One candidate prize.
	/// </summary>
	public class Array
	{
		public int			prize_type;		// 賞品の種類
		public int			prize_id;		// 賞品ID
		public SIM_Monster	monster;		// モンスター
		public int			is_hold;		// 保留中フラグ
	}

	public int			hold_num;	// 保留できる数
	public int			hold_cp;	// 保留に必要なCP
	/// <summary>
	/// null when the reply's list is empty.
	/// </summary>
	public Array[]		array;
}
