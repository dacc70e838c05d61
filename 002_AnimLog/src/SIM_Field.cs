/// <summary>
/// One square of the field map, as read by SimFieldMap.parseField. Keys that the reply leaves
/// out keep the values below.
/// </summary>
public class SIM_Field
{
	public int		id;						// フィールドID
	public int		x;						// X座標
	public int		y;						// Y座標
	public int		lev;					// レベル
	public int		vari;					// バリエーション
	public int		type;					// フィールドタイプ
	public int		user_id;				// 領主のユーザーID
	public string	name = string.Empty;	// 名前 (空なら種類の名前を表示)
	public int		dungeon;				// ダンジョン
	public int		hp;						// 耐久
	public int		hp_max;					// 最大耐久
	public int		fort_lev;				// 砦レベル
	public int		sub_type;				// サブタイプ
	public int		ruins_hint;				// 遺跡ヒント
	public int		ruins_lev;				// 遺跡のレベル (0:遺跡でない)
	public long		ruins_limit_tm;			// 遺跡の解放時間
	public long		protection_tm;			// 保護の終了時間
	public int		ruins_al_flg;			// 多人数挑戦解放フラグ
	public int		forces_num;				// 守備兵数
	public bool		tower_bonus;			// 闘技場強化フラグ
	public int		al_sortie_num;			// 同盟戦出撃状態(同時出撃数)
	public long		al_sortie_tm;			// 同盟戦出撃状態(次出撃1回目終了時刻)
	public int		al_enemy_num;			// 同盟戦侵略状態(同時出撃数)
	public long		al_enemy_tm;			// 同盟戦侵略状態(次侵略終了時刻)
	public int		al_reinforcement_num;	// 救援数

	public SIM_Field()
	{
	}
}
