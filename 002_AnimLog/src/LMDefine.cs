/// <summary>
/// Report constants.
/// </summary>
public class LMDefine
{
	/// <summary>
	/// Sub kinds (SIM_Report.sub_type) of an alliance or field notice (report types 3 and 28), in
	/// the order the report list handles them; it picks the notice's text by them. Sub kinds 22 and
	/// 23 come as bare numbers.
	/// </summary>
	public enum REPORT_SUB_TYPE
	{
		JOIN_REQ,					// a player asks to join an alliance
		ASGN_REQ,					// an alliance asks to be assigned to another
		CREW_ASGN,					// a player was taken into the alliance
		CREW_PERMISSION,			// a join was permitted
		CREW_DELETE,				// a member was removed
		CREW_STEP_OUT,				// a member left
		ASGN_UPDATE,				// a siege assignment was updated
		CREW_DELETE_PERM,			// a removal was permitted
		CREW_STEP_OUT_PERM,			// a leave was permitted
		CREW_MES,					// a message to the members
		FIELD_INTERVENE_ASSIGN,		// a castle sortie on the field (advance to the lord battle)
	}
}
