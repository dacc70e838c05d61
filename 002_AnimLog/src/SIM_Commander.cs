/// <summary>
/// One commander card as the server sends it: master id and name, the owned part (uniqData),
/// its affinity to each monster race, the unit positions it can lead, and its command and
/// awakening skills.
/// </summary>
public class SIM_Commander
{
	/// <summary>
	/// Owned-commander data. state is a UnitEditCommonDefine.CommanderState; awake_hc and
	/// awake_stamina are what the current awakening adds to the monsters of its unit.
	/// </summary>
	public class UniqData
	{
		public long		u_id;				// ユニークID
		public int		state;				// 状態 (UnitEditCommonDefine.CommanderState)
		public int		level;				// レベル
		public int		exp;				// 経験値
		public int		exp_next;			// 次のレベルまでの経験値
		public int		awake;				// 覚醒回数
		public int		awake_hc;			// 覚醒による兵数増加
		public int		awake_stamina;		// 覚醒によるスタミナ増加
	}

	/// <summary>
	/// Affinity to each race: 0 special attack, 1 none, 2 strong special attack.
	/// </summary>
	public class Character
	{
		public int		insect;				// 昆虫
		public int		beast;				// 獣
		public int		demihuman;			// 亜人
		public int		undead;				// 不死
		public int		spirit;				// 精霊
		public int		cryptid;			// 未確認生物
		public int		giant;				// 巨人
		public int		devil;				// 悪魔
		public int		dragon;				// 竜
		public int		unknown;			// 不明
		public int		angel;				// 天使
	}

	/// <summary>
	/// A command skill (CommanderCommandDataBase id), usable from commander level lv; rate is
	/// the value put in for &lt;val_00&gt; of its description.
	/// </summary>
	public class Command
	{
		public int		id;					// コマンドID
		public int		lv;					// 使用可能になるレベル
		public int		rate;				// 効果値
	}

	/// <summary>
	/// An awakening skill (CommanderCommandDataBase id), enabled once the awake count reaches
	/// awake_point.
	/// </summary>
	public class Awake
	{
		public int		id;					// 覚醒スキルID
		public int		awake_point;		// 必要覚醒数
	}

	public int				c_id;			// 将軍マスターID
	public string			name;			// 名前
	public UniqData			uniqData;		// 所持将軍情報
	public Character		character;		// 種族相性
	public int[]			layouts;		// 配置可能位置
	public Command[]		commands;		// コマンドスキル
	public Awake[]			awakes;			// 覚醒スキル
	public int				awake_point;	// 覚醒数 (uniqData が無いとき)

	public SIM_Commander()
	{
	}
}
