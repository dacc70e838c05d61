/// <summary>
/// One piece of action-game equipment the player owns: its level and experience, the status it
/// gives, its element and status-ailment tolerances and up to five extra effects (p1..p5: the
/// effect id, 0 for none, and its value).
/// </summary>
public class SIM_ItemList
{
	public int		uniq_id;				// ユニークID
	public int		item_id;				// アイテムID
	public int		rarity;					// レアリティ
	public int		job_id;					// 装備できる職業
	public int		equip_level;			// 装備できるレベル
	public int		equip_flg;				// 装備中か (0:未装備)
	public int		is_set;					// 装備できるか
	public int		level;					// レベル
	public int		max_level;				// 最大レベル
	public int		exp;					// 経験値
	public int		next_exp;				// 次のレベルまでの経験値

	public int		atc;					// 攻撃
	public int		df;						// 防御
	public int		mdf;					// 魔法防御
	public int		spd;					// 速さ
	public int		crt;					// クリティカル

	public int		element;				// 属性
	public int		fire;					// 火
	public int		water;					// 水
	public int		wind;					// 風
	public int		thunder;				// 雷

	public int		tolerance_burn;			// 火傷耐性
	public int		tolerance_curse;		// 呪い耐性
	public int		tolerance_freeze;		// 凍結耐性
	public int		tolerance_paralysis;	// 麻痺耐性
	public int		tolerance_poison;		// 毒耐性
	public int		tolerance_swoon;		// 気絶耐性

	public int		p1_id_str;				// 効果1 ID
	public int		p1_num;					// 効果1 値
	public int		p2_id_str;				// 効果2 ID
	public int		p2_num;					// 効果2 値
	public int		p3_id_str;				// 効果3 ID
	public int		p3_num;					// 効果3 値
	public int		p4_id_str;				// 効果4 ID
	public int		p4_num;					// 効果4 値
	public int		p5_id_str;				// 効果5 ID
	public int		p5_num;					// 効果5 値
}
