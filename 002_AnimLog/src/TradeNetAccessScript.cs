/*
 * Builds the trade HTTP request and parses its JSON reply. callDelegate combines the URL and form
 * into a ServerWebRequest that calls the caller's delegate, and TradeParse fills a TradeResponse
 * from the reply text. The static parsekey records the key being read, so a parse exception's
 * message names it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TradeNetAccessScript : MonoBehaviour
{
	public static string  parsekey = string.Empty;
	
	public enum ReqType
	{
		DEFAULT = 0,
		TRADE = 1,
		NUM
	}
	
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ReqType req_type, int resource_type, int stone, int wood, int iron)
	{
		string URL = getURL(req_type);
		WWWForm form = getForm(req_type, resource_type, stone, wood, iron);
		var req = new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimTrade, isTerminator, null, false);
		return req;
	}
	/// <summary>
	/// Both request types post to the same Trade.do endpoint; only the form differs.
	/// </summary>
	protected static string getURL(ReqType req_type)
	{
		string URL = ServerComWork.stBaseURL;
		URL += "Trade.do";
		
		return URL;
	}
	
	protected static WWWForm getForm(ReqType req_type,int resource_type, int stone, int wood, int iron)
	{
		var form = new WWWForm();
		// Every request carries the field id, while the resource type and amounts are added only
		// for TRADE.
		form.AddField("field_id", Convert.ToString(AppGlobal.fieldID));
		switch(req_type)
		{
			case ReqType.DEFAULT:
				break;
			case ReqType.TRADE:
				form.AddField("type", Convert.ToString(resource_type));
				form.AddField("stone", Convert.ToString(stone));
				form.AddField("wood", Convert.ToString(wood));
				form.AddField("iron", Convert.ToString(iron));
				break;
		}
	
		return form;
	}
	
	public class TradeResponse : CIResponse
	{
		public SIM_Trade	m_data;
		public TradeResponse()
		{
			res_code = 0;
			error = string.Empty;
			m_data = new SIM_Trade();
		}
	}
	
	public static void TradeParse(string jstr, TradeResponse resp)
	{
	    try{
			ServerSimpleJSON data = new ServerSimpleJSON(jstr, true);
			  Dictionary<string, System.Object> table	= data.parse();
			
	  		// A nonzero result code returns without reading trade data, leaving the constructor's
	  		// default SIM_Trade in place.
	  		if( ServerUtility.CheckResultCode(table,resp) != 0 )
	  		{
	  			return;
	  		}
	  		else
	  		{
	  		    	resp.m_data = new SIM_Trade();
	  		    	
	  		    	parsekey = "trade_rate";
 				  	resp.m_data.trade_rate = Convert.ToInt32(table[parsekey]);
				
 				  	parsekey = "resource";
					resp.m_data.resource = new SIM_ResourceData();
  					Dictionary<string, System.Object> get_resource = table[parsekey] as Dictionary<string, System.Object>;
					ServerUtility.Parse_SIM_ResourceData(get_resource, out resp.m_data.resource);
  		        
	  		}
		}
		catch(Exception e)
		{
			if(null != e)
			{
				// The message ends with the last key tried; a missing trade_rate gives the
				// KeyNotFoundException message followed by ":trade_rate".
				resp.error = e.Message + ":" + parsekey;
			}
			else
		   	{
				resp.error = null;
			}
		}
	}
}
