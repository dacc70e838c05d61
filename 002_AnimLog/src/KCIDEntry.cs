using UnityEngine;

/// <summary>
/// The root of "KCIDEntry": the account's KCID and password typed into the fields KCID and Password.
/// Regist makes a new account (the title's new game, RegistAccount), or, for an account the player
/// already has (the title's "have an account"), asks the server whether the two fit one (KCIDInput);
/// the account the server accepts is saved in the settings, and the world select follows.
/// </summary>
public class KCIDEntry : MonoBehaviour
{
	public UITextField m_kcid;
	public UITextField m_password;

	public void Regist()
	{
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();
		if (AppGlobal.m_kcid_entry_in == AppGlobal.KCID_ENTRY_IN.TITLE_NEW)
		{
			ServerWebAccessMain.Request(StartSequenceReq.callDelegate_RegistAccount(true, m_kcid.Text, m_password.Text,
				ServerComWork.UserPrefs.GetUUID(), Delegate_RegistAccount, null));
		}
		else
		{
			ServerWebAccessMain.Request(StartSequenceReq.callDelegate_KCIDInput(true, m_kcid.Text, m_password.Text,
				Delegate_KCIDInput, null));
		}
	}

	private CIResponse Delegate_RegistAccount(ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		StartSequenceReq.Parse_RegistAccount(req.stReturn, resp, new SEQ_RegistAccount());
		IndicatorView.Stop();
		if (resp.res_code == 0)
		{
			Keep();
		}
		return resp;
	}

	private CIResponse Delegate_KCIDInput(ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		StartSequenceReq.Parse_KCIDInput(req.stReturn, resp);
		IndicatorView.Stop();
		if (resp.res_code == 0)
		{
			Keep();
		}
		return resp;
	}

	private void Keep()
	{
		ServerComWork.UserPrefs.SetKCID(m_kcid.Text);
		ServerComWork.UserPrefs.SetPassword(m_password.Text);
		ServerComWork.UserPrefs.Save();
		AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.START_SEQ;
		SceneManager.LoadLevel("WorldSelect");
	}
}
