using UnityEngine;
using System.Collections.Generic;

// 施設タッチ
public class SimCityTileTouch {
	/// <summary>
	/// Touches the facility at (x, y) of the town. The reply says when it can be touched next and,
	/// for a supply station, what it supplied.
	/// </summary>
	private const string URL = "CityTileTouch.do";

	/// <summary>
	/// Items a supply station handed out; overrun_num is how many did not fit.
	/// </summary>
	public class SupplyStation {
		public int item_id;		// アイテムID
		public int num;			// 数
		public int overrun_num;	// 持ちきれなかった数
	}

	public class Response : CIResponse {
		public long				m_NextTouchTime;	// 次にタッチできる時刻
		public SupplyStation	m_SupplyStation;	// 補給 (無いときnull)

		public Response() {
			res_code = (int)0;
			error    = string.Empty;
		}
		/// <summary>
		/// next_touch_tm is required; supply_station is optional.
		/// </summary>
		public void Parse(string jstr) {
			try{
				ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
				var dic = jsonobj.parse();
				int com_code = System.Convert.ToInt32(dic["res_code"]);
				if(com_code != 0) {
					res_code = com_code;
					error    = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dic["error_msg"]));
					return;
				}
				m_NextTouchTime = System.Convert.ToInt64(dic["next_touch_tm"]);
				var supply = dic.ContainsKey("supply_station") ? dic["supply_station"] as Dictionary<string, object> : null;
				if (supply != null) {
					m_SupplyStation = new SupplyStation();
					m_SupplyStation.item_id     = System.Convert.ToInt32(supply["item_id"]);
					m_SupplyStation.num         = System.Convert.ToInt32(supply["num"]);
					m_SupplyStation.overrun_num = ServerUtility.ToInt32(supply, "overrun_num", 0);
				}
			}catch(System.Exception e) {
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int x, int y)
	{
		string url2 = ServerComWork.stBaseURL + URL;

		WWWForm wwwform = new WWWForm();
		wwwform.AddField("field_id", field_id.ToString());
		wwwform.AddField("x", x.ToString());
		wwwform.AddField("y", y.ToString());

		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimCityTileTouch, isTerminator);
		return req;
	}
}
