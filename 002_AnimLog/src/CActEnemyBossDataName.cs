/// <summary>
/// Text ids (MLTable) of the bosses' names, by ACT_ENB_JOB (12 kinds).
/// </summary>
public class CActEnemyBossDataName
{
	public static string[] s_act_enemy_boss_data_name_tbl = {
		"ACT_ENB_NAME_MINOB",
		"ACT_ENB_NAME_MINOR",
		"ACT_ENB_NAME_GLIZM",
		"ACT_ENB_NAME_GLIZR",
		"ACT_ENB_NAME_BLUED",
		"ACT_ENB_NAME_RED_D",
		"ACT_ENB_NAME_DARKD",
		"ACT_ENB_NAME_DARKR",
		"ACT_ENB_NAME_DULLA",
		"ACT_ENB_NAME_DUFAC",
		"ACT_ENB_NAME_GREDM",
		"ACT_ENB_NAME_TITAN",
	};
}
