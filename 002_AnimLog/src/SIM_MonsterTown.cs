/// <summary>
/// A town monsters can be placed in: its field, name and head count now and at most.
/// </summary>
public class SIM_MonsterTown
{
	public int		field_id;		// フィールドID
	public string	field_name;		// 名前
	public int		headcount_now;	// 現在の兵数
	public int		headcount_max;	// 最大の兵数
}
