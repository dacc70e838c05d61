/*
 * Holds a server reply's result code, error text and request type; the default constructor starts
 * at ServerConst.COMPLETE_CODE with empty text, and CIResponseEX adds a virtual Parse hook that
 * does nothing by default.
 */
using UnityEngine;
using System.Collections.Generic;

public class CIResponse
{
	public int 			res_code;	// 0で成功コード
	public string 		error;		// エラーの説明

	public ServerConst.RESPONSE_TYPE type;
	
	public CIResponse()
	{
		res_code = ServerConst.COMPLETE_CODE;
		error = string.Empty;
	}

	public CIResponse( int rcode, string emes )
	{
		this.res_code = rcode;
		this.error = emes;
	}

}

public class CIResponseEX : CIResponse
{
	public CIResponseEX()
	{
	}

	public virtual void Parse(Dictionary<string, object> _dic)
	{
	}
}
