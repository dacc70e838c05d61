/// <summary>
/// Models loaded by id: each value is the model's row in CActModelName.s_act_model_name_tbl.
/// </summary>
public enum ACT_MDL_ID
{
	DEBUGSPHERE = 60,	//	Model/Debug/DebugSphere
	SHADOW = 62,		//	Model/Etc/shadow
}
