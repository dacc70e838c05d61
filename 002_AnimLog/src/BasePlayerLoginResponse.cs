/*
 * Login reply: code 0 and empty error until Parse fills it, plus the login fields.
 */
using UnityEngine;

public class BasePlayerLoginResponse : CIResponse {
	public BASE_LoginInfo m_loginInfo;	// ログイン情報

	public BasePlayerLoginResponse() {
		res_code=(int)0; error=string.Empty;
		m_loginInfo = new BASE_LoginInfo();
	}
}
