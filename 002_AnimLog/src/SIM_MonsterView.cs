/// <summary>
/// The player's monsters, commanders and units for unit editing, as answered by MonsterView.do
/// and filled by ServerUtility.Parse_SIM_MonsterView. The unit requests of the screen answer
/// the parts they change under the same keys.
/// </summary>
public class SIM_MonsterView
{
	public SIM_Monster[]		monsters;						// 所持モンスター
	public SIM_Commander[]		commanders;						// 所持将軍
	public SIM_MonsterUnit[]	units;							// ユニット (デッキ)
	public SIM_MonsterTown[]	towns;							// 配置できるフィールド
	public int					monster_max;					// モンスター所持上限
	public int					user_cp;						// 所持CP
	public int					user_dp;						// 所持DP
	public int					to_field_id;					// 出撃先フィールドID
	public int					from_field_id;					// 出撃元フィールドID
	public int					monster_delete_get_crystal;		// モンスターを手放したときに得る結晶
	public int					status_reset_use_cp;			// ステータスリセットに使うCP
	public int					max_awake_exp;					// 覚醒経験値の上限
	public int					tutorial_mode;					// チュートリアルモード (GameDef.TUTORIAL_MODE_*)
	public int					tutorial_val;					// チュートリアルの値

	public SIM_MonsterView()
	{
	}
}
