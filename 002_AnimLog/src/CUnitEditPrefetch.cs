/*
 * Builds a web request from the stored march info, then parses the reply into the static s_Result,
 * which stays shared until Reset clears it. A parse exception is reported as res_code -1 with the
 * exception's message.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class CUnitEditPrefetch
{
	public static SIM_MonsterView s_Result = null;

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		AppGlobal.FieldToUnitMarchInfo work = AppGlobal.fieldToUnitMarchInfo;
		AppGlobal.fieldToUnitMarchInfo = work;
		int field_id, type;
		if (work != null) {
			field_id = work.to_field_id;
			type = work.type;
		}
		else {
			field_id = 0;
			type = 0;
		}
		// Without march info the request goes out for field 0 with the flag false; any nonzero
		// type sets the flag true.
		return SimUnitEditStarter.CallDelegate(true, RecvWebResponseRoot, null, field_id, (type != 0),false);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		CIResponse ci_response = new CIResponse();
		ci_response.res_code = 0;

		try
		{
			ServerUtility.Parse_SIM_MonsterView(dict, out s_Result);
		}
		catch (Exception excep)
		{
			Debug.LogWarning("Exception=" + excep);
			ci_response.res_code = -1;
			ci_response.error = excep != null ? excep.Message : null;
		}
		return ci_response;
	}

	public static void Reset()
	{
		s_Result = null;
	}
}
