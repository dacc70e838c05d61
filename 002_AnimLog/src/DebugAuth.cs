using UnityEngine;
using System.Collections.Generic;

public class DebugAuth {
	/// <summary>
	/// Parses only when the request finished with no transport error; otherwise the transport error
	/// is copied.
	/// </summary>
	public static DebugAuthResponse close(ServerWebRequest req) {
		var dret = new DebugAuthResponse();
		if(req.isDone && req.error == null){
			dret.Parse(req.stReturn);
		}else{
			dret.error = req.error;
		}
		return dret;
	}
}


public class DebugAuthResponse : CIResponse {
	public DBG_DebugAuth m_data;	// 認証情報

	public DebugAuthResponse() {
		res_code=(int)0; error=string.Empty;
		m_data = new DBG_DebugAuth();
	}

	/// <summary>
	/// A non-zero res_code keeps the code and error message and stops there; serial_id and
	/// is_new_user are optional.
	/// </summary>
	public void Parse(string jstr) {
		try{
			ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
			var dic = jsonobj.parse();
			if(ServerUtility.CheckResultCode(dic, this) != 0) {
				return;
			}
			m_data.user_id  = System.Convert.ToInt32(dic["user_id"]);
			m_data.sim_fqdn = System.Convert.ToString(dic["sim_fqdn"]);
			m_data.act_fqdn = System.Convert.ToString(dic["act_fqdn"]);
			m_data.act_port = System.Convert.ToString(dic["act_port"]);
			m_data.serial_id   = ServerUtility.ToString(dic, "serial_id", string.Empty);
			m_data.is_new_user = ServerUtility.ToInt32(dic, "is_new_user", 0);
		} catch(System.Exception e) {
			error = (e != null) ? e.Message : string.Empty;
		}
	}
}
