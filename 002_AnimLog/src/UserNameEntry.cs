using UnityEngine;

/// <summary>
/// The root of "UserNameEntry": the player's name typed into the field Name; Regist registers it, then logs in
/// (LOGIN) and goes to the scene of the account's start step, as the title does.
/// </summary>
public class UserNameEntry : MonoBehaviour
{
	public UITextField m_name;

	public void Regist()
	{
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(StartSequenceReq.callDelegate_RegistUser(true, m_name.Text, Delegate_RegistUser, null));
	}

	private CIResponse Delegate_RegistUser(ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		StartSequenceReq.Parse_RegistUser(req.stReturn, resp, new SEQ_RegistUser());
		if (resp.res_code == 0 && ServerWebAccessMain.Wakeup())
		{
			ServerWebAccessMain.Request(BasePlayerLogin.callDelegate(true, Delegate_LOGIN, null));
		}
		else
		{
			IndicatorView.Stop();
		}
		return resp;
	}

	private CIResponse Delegate_LOGIN(ServerWebRequest req)
	{
		BasePlayerLoginResponse resp = new BasePlayerLoginResponse();
		BasePlayerLogin.Parse(req.stReturn, resp);
		IndicatorView.Stop();
		if (resp.res_code != 0)
		{
			return resp;
		}
		ServerWebAccessMain.BaseRealTime = resp.m_loginInfo.real_tm_msec;
		ServerWebAccessMain.BaseGameTime = resp.m_loginInfo.game_tm_sec;
		SceneManager.LoadLevel(StartSequenceReq.GetLoginNextScene(resp.m_loginInfo.start_seq));
		return resp;
	}
}
