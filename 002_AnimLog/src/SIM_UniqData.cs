/// <summary>
/// The owned-unit part of a monster ("uniqData"): its unique id, its state in the player's
/// army, level and experience, head count, stamina and awakening. A monster that is not owned
/// has none (SIM_Monster.uniqData is null).
/// </summary>
public class SIM_UniqData
{
	/// <summary>
	/// State of an owned monster. NORMAL is free (waiting); every state other than NORMAL and
	/// DISABLE means the monster is set in a unit.
	/// </summary>
	public enum UNIQ_MONSTER_STATE
	{
		NORMAL,			// 待機中
		DISABLE,		// 使用不可
	}

	public long		u_id;				// ユニークID
	public byte		state;				// 状態 (UNIQ_MONSTER_STATE)
	public int		level;				// レベル
	public int		exp;				// 経験値
	public int		exp_next;			// 次のレベルまでの経験値
	public int		hc;					// 兵数 (head count)
	public int		hc_max;				// 最大兵数
	public float	stamina;			// スタミナ
	public float	stamina_max;		// 最大スタミナ
	public float	recovery_time;		// スタミナ全回復までの秒数
	public int		awake_exp;			// 覚醒経験値
	public int		awake_level;		// 覚醒レベル

	public SIM_UniqData()
	{
	}
}
