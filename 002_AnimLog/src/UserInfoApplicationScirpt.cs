/*
 * Shows the user's KCID and CP balance. On Start it locks input, blacks the screen and fetches CP
 * info through ShopNetAccessScript with the stored KCID and password. It then fills both texts and
 * fades in before unlocking input. A failed fetch fades out to the title scene instead. The same
 * response supplies the URL for TapRefund, while TapCopy copies the KCID and shows an OK dialog.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UserInfoApplicationScirpt : MonoBehaviour
{
	public UIManager m_uiManager = null;
	public SpriteText m_txtKCID = null;
	public SpriteText m_txtCP = null;

	public ShopNetAccessScript m_NetAccess = null;
	protected CNetUserCpInfo m_NetUserCpInfo = new CNetUserCpInfo();
	
	/// <summary>
	/// Parse needs both "cp" and "url" keys; a missing key makes the dictionary indexer throw. url
	/// stays null until Parse succeeds.
	/// </summary>
	public class UserCpInfoResponse : CIResponse
	{
		public int cp;
		public string url;

		public UserCpInfoResponse()
			: base()
		{
			res_code = 0;
			cp = 0;
		}
		/// <summary>
		/// 個別パーサ
		/// </summary>
		/// <param name="dict"></param>
		public void Parse(Dictionary<string, object> dict)
		{
			cp = System.Convert.ToInt32(dict["cp"]);
			url = System.Convert.ToString(dict["url"]);
		}
	}

	
	/// <summary>
	/// 課金情報取得
	/// </summary>
	public class CNetUserCpInfo : Shop.INetAccessRequest
	{
		/// <summary>
		/// CoStart fills these before Access runs, and CreateRequest sends them.
		/// </summary>
		public string m_KCID = null;
		public string m_Password = null;

		protected UserCpInfoResponse m_Response = new UserCpInfoResponse();
		public UserCpInfoResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		/// <summary>
		/// リクエスト生成
		/// </summary>
		/// <param name="dlgt"></param>
		/// <returns></returns>
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return UserCpInfo.callDelegate(true, dlgt, null, m_KCID, m_Password);
		}
		/// <summary>
		/// パーサ
		/// </summary>
		/// <param name="dict"></param>
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}


	private IEnumerator CoStart()
	{
		IndicatorView.Stop();
		// The UI manager is optional; input locking is skipped when it is unassigned.
		if (m_uiManager) { m_uiManager.LockInput(); }

		FadeManager.SetBlack();

		m_NetUserCpInfo.m_KCID = ServerComWork.UserPrefs.GetKCID();
		m_NetUserCpInfo.m_Password = ServerComWork.UserPrefs.GetPassword();
		yield return StartCoroutine(m_NetAccess.Access(m_NetUserCpInfo));
		// On error the texts stay unfilled and the screen fades from black to the title scene.
		if (m_NetUserCpInfo.IsError()) {
			TapBack();
			yield break;
		}

		m_txtKCID.Text = ServerComWork.UserPrefs.GetKCID();
		m_txtCP.Text = m_NetUserCpInfo.ResponseData.cp.ToString();

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (m_uiManager) { m_uiManager.UnlockInput(); }
	}

	// Use this for initialization
	void Start()
	{
		StartCoroutine(CoStart());
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("title"));
	}

	private IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_uiManager) { m_uiManager.LockInput(); }
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		SceneTransitionScript.LoadLevel(next_scene);
	}

	public void TapCopy()
	{
		BundleInfo.SetTextToClipboard(ServerComWork.UserPrefs.GetKCID());
		ErrorDialog.Context ctx;
		ctx.fatal = false;
		ctx.text = MLTable.GetString(661);
		ctx.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		ErrorDialog.SetDialog(ctx);
	}
	public void TapRefund()
	{
		// Before a successful fetch the URL is still null.
		BundleInfo.OpenURL(m_NetUserCpInfo.ResponseData.url);
	}

}
