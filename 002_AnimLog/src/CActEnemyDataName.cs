/// <summary>
/// Text ids (MLTable) of the common enemies' names, by ACT_EN_JOB (34 kinds).
/// </summary>
public class CActEnemyDataName
{
	public static string[] s_act_enemy_data_name_tbl = {
		"ACT_EN_NAME_00",
		"ACT_EN_NAME_01",
		"ACT_EN_NAME_02",
		"ACT_EN_NAME_03",
		"ACT_EN_NAME_04",
		"ACT_EN_NAME_05",
		"ACT_EN_NAME_06",
		"ACT_EN_NAME_07",
		"ACT_EN_NAME_08",
		"ACT_EN_NAME_09",
		"ACT_EN_NAME_10",
		"ACT_EN_NAME_11",
		"ACT_EN_NAME_12",
		"ACT_EN_NAME_13",
		"ACT_EN_NAME_14",
		"ACT_EN_NAME_15",
		"ACT_EN_NAME_16",
		"ACT_EN_NAME_17",
		"ACT_EN_NAME_18",
		"ACT_EN_NAME_19",
		"ACT_EN_NAME_20",
		"ACT_EN_NAME_21",
		"ACT_EN_NAME_22",
		"ACT_EN_NAME_23",
		"ACT_EN_NAME_24",
		"ACT_EN_NAME_25",
		"ACT_EN_NAME_26",
		"ACT_EN_NAME_27",
		"ACT_EN_NAME_28",
		"ACT_EN_NAME_29",
		"ACT_EN_NAME_30",
		"ACT_EN_NAME_31",
		"ACT_EN_NAME_32",
		"ACT_EN_NAME_33",
	};
}
