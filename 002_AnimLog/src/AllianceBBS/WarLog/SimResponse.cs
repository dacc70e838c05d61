/*
 * Turns a parsed war-summary dictionary into SIM_AllianceBbsWarLogs. It copies the page counters
 * and builds one SIM_AllianceBbsWarLog per message entry, in list order.
 */
using System;
using System.Collections.Generic;

namespace AllianceBBS.WarLog
{
	public class SimResponse : CIResponse
	{
		public SIM_AllianceBbsWarLogs data;
		
		public SimResponse()
		{
			res_code = 0;
			error = string.Empty;
		}
		
		public void Parse(Dictionary<string, object> _dic)
		{
			// Each Parse replaces data with a new object, so nothing from an earlier page is kept.
			data = new SIM_AllianceBbsWarLogs();
			data.page_current = Convert.ToInt32(_dic["page_current"]);
			data.page_max = Convert.ToInt32(_dic["page_max"]);
			List<object> messages = _dic["messages"] as List<object>;
			data.logs = new SIM_AllianceBbsWarLog[messages.Count];
			int index = 0;
			// Each entry is cast to a dictionary that must hold msg_id, timestamp and msg. An
			// empty list gives a zero-length logs array.
			foreach ( Dictionary<string, object> d in messages) {
				SIM_AllianceBbsWarLog log = new SIM_AllianceBbsWarLog();
				log.id = Convert.ToInt64(d["msg_id"]);
				log.timestamp = Convert.ToInt64(d["timestamp"]);
				log.message = Convert.ToString(d["msg"]);
				data.logs[index] = log;
				index++;
			}
		}
	}
}
