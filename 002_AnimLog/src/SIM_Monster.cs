/// <summary>
/// One monster (unit card) as the server sends it. Status values ending in _m1000 are fixed
/// point, 1000 meaning 1.0. uniqData is null for a monster that is not owned yet (a prize or a
/// lineup card), present is set only while it waits in the presents.
/// </summary>
public class SIM_Monster
{
	/// <summary>
	/// Special edition of the card; type 0 is the normal card.
	/// </summary>
	public class Edition
	{
		public int	type;			// エディション種別
	}

	/// <summary>
	/// Present the monster is still held in.
	/// </summary>
	public class Present
	{
		public long	present_id;		// プレゼントID
	}

	/// <summary>
	/// Production data: how many head count the monster's creation adds.
	/// </summary>
	public class Create
	{
		public int	num;			// 生産数
	}

	/// <summary>
	/// Awakening data: the awake experience this monster gives as a material.
	/// </summary>
	public class Awake
	{
		public int	add_exp;		// 素材にしたときの覚醒経験値
	}

	/// <summary>
	/// A learnt skill. id 0 marks an empty slot.
	/// </summary>
	public class Skill
	{
		public int	id;				// スキルID
		public int	lv;				// スキルレベル
		public int	rate;			// 効果値 (説明の <val_00>)
		public int	exp_total;		// このレベルの必要経験値
		public int	exp_next;		// 次のレベルまでの残り経験値
	}

	/// <summary>
	/// Status points: those still to share out, those put in each status, and the fixed and
	/// initial bonus parts.
	/// </summary>
	public class StatusPoint
	{
		public int	remain;			// 未割り振り
		public int	attack;			// 攻撃
		public int	defense;		// 防御
		public int	intelli;		// 知力
		public int	agility;		// 敏捷
		public int	_fixed;			// 固定分
		public int	_init;			// 初期ボーナス
	}

	public int				m_id;					// モンスターマスターID
	public SIM_UniqData		uniqData;				// 所持ユニット情報
	public Edition			edition;				// エディション
	public Present			present;				// プレゼント情報
	public Create			create;					// 生産情報
	public Awake			awake;					// 覚醒素材情報
	public Skill[]			skills;					// スキル
	public StatusPoint		statusPoint;			// ステータスポイント

	public int				attack_m1000;			// 攻撃
	public int				defense_m1000;			// 防御
	public int				intelli_m1000;			// 知力
	public int				agility_m1000;			// 敏捷
	public int				siege_m1000;			// 攻城

	public int				up_attack_m1000;		// ステータスポイント1点あたりの攻撃上昇
	public int				up_defense_m1000;		// 〃 防御
	public int				up_intelli_m1000;		// 〃 知力
	public int				up_agility_m1000;		// 〃 敏捷
	public int				up_siege_m1000;			// 〃 攻城

	public int				attack_bonus_m1000;		// 攻撃ボーナス
	public int				defense_bonus_m1000;	// 防御ボーナス
	public int				intelli_bonus_m1000;	// 知力ボーナス
	public int				agility_bonus_m1000;	// 敏捷ボーナス
	public int				siege_bonus_m1000;		// 攻城ボーナス

	public SIM_Monster()
	{
	}
}
