/// <summary>
/// Models loaded by id: each value is the model's row in CActModelName.s_act_model_name_tbl.
/// </summary>
public enum ACT_MDL_ID
{
	CM_HAN_MINOB = 11,	//	Model/Char/cm_han_minob
	CM_HNO_GOBFI = 22,	//	Model/Char/cm_hno_gobfi
	DEBUGSPHERE = 60,	//	Model/Debug/DebugSphere
	SHADOW = 62,		//	Model/Etc/shadow
}
