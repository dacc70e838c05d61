// Roots of the start-up scenes that are not in the repo, written as short as their callers imply.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The root of "IAPSetup" (AppGlobal.firstScene): the store set-up. There is no store here; the
	/// purchase flow answers unpaid. It goes on to the start-up check.
	/// </summary>
	public class IAPSetupRoot : MonoBehaviour
	{
		private void Start()
		{
			var observer = new GameObject("IAPObserver");
			observer.AddComponent<IAPObserver>();
			DontDestroyOnLoad(observer);
			Debug.Log("IAPSetup: no store; purchases answer unpaid");
			SceneManager.LoadLevel("StartupCheck");
		}
	}

	/// <summary>
	/// The store's observer object ("IAPObserver"), which the device also answers the quit dialog to
	/// (NativeService.QuitApplicationDialogue): its positive button, YES, quits the application.
	/// </summary>
	public class IAPObserver : MonoBehaviour
	{
		private void QuitApplication(string button)
		{
			if (button == "YES") Application.Quit();
		}
	}

	/// <summary>
	/// The root of "LoadAsset": loads the asset list and the bundles through ResourceManager, then
	/// opens the title; a load error stays on this scene with the error logged.
	/// </summary>
	public class LoadAssetRoot : MonoBehaviour
	{
		private IEnumerator Start()
		{
			yield return ResourceManager.LoadVersionXML(false);
			if (ResourceManager.GetLastErrorMessage() == null)
				yield return ResourceManager.LoadAssets();
			if (ResourceManager.GetLastErrorMessage() != null)
			{
				Debug.LogError("LoadAsset: " + ResourceManager.GetLastErrorMessage());
				yield break;
			}
			SceneManager.LoadLevel("title");
		}
	}

	/// <summary>
	/// The root of "KCIDEntry": the account's KCID and password typed into the fields KCID and Password; Regist
	/// makes a new account (from the title's new game) or keeps an account the player already has, saves it in
	/// the settings and goes on to the world select.
	/// </summary>
	public class KCIDEntryRoot : MonoBehaviour
	{
		UITextField m_kcid, m_password;

		private void Awake()
		{
			m_kcid = Field(transform, "KCID");
			m_password = Field(transform, "Password");
		}

		internal static UITextField Field(Transform parent, string name)
		{
			var go = new GameObject(name);
			go.transform.parent = parent;
			return go.AddComponent<UITextField>();
		}

		public void Regist()
		{
			if (AppGlobal.m_kcid_entry_in != AppGlobal.KCID_ENTRY_IN.TITLE_NEW) { Keep(); return; }
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(StartSequenceReq.callDelegate_RegistAccount(true, m_kcid.Text, m_password.Text,
				ServerComWork.UserPrefs.GetUUID(), Delegate_RegistAccount, null));
		}

		CIResponse Delegate_RegistAccount(ServerWebRequest req)
		{
			var resp = new CIResponse();
			StartSequenceReq.Parse_RegistAccount(req.stReturn, resp, new SEQ_RegistAccount());
			IndicatorView.Stop();
			if (resp.res_code == 0) Keep();
			return resp;
		}

		void Keep()
		{
			ServerComWork.UserPrefs.SetKCID(m_kcid.Text);
			ServerComWork.UserPrefs.SetPassword(m_password.Text);
			ServerComWork.UserPrefs.Save();
			AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.START_SEQ;
			SceneManager.LoadLevel("WorldSelect");
		}
	}

	/// <summary>
	/// The root of "WorldSelect": asks for the world list and shows one button a world (World1, World2 ...);
	/// a tap chooses that world, saves it in the settings and goes back to where the select was opened from.
	/// </summary>
	public class WorldSelectRoot : MonoBehaviour
	{
		private void Start()
		{
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(StartSequenceReq.callDelegate_WorldList(true, Delegate_WorldList, null));
		}

		CIResponse Delegate_WorldList(ServerWebRequest req)
		{
			var resp = new CIResponse();
			foreach (var world in StartSequenceReq.Parse_WorldList(req.stReturn, resp))
			{
				var go = new GameObject("World" + world.world_id);
				go.transform.parent = transform;
				var button = go.AddComponent<UIButton>();
				button.Text = world.name;
				int id = world.world_id;
				button.SetValueChangedDelegate(obj => Select(id));
			}
			IndicatorView.Stop();
			return resp;
		}

		void Select(int world_id)
		{
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(StartSequenceReq.callDelegate_WorldSelect(true, ServerComWork.UserPrefs.GetKCID(),
				ServerComWork.UserPrefs.GetPassword(), world_id, Delegate_WorldSelect, null));
		}

		CIResponse Delegate_WorldSelect(ServerWebRequest req)
		{
			var resp = new CIResponse();
			var world = new SEQ_World();
			StartSequenceReq.Parse_WorldSelect(req.stReturn, resp, world);
			IndicatorView.Stop();
			if (resp.res_code != 0) return resp;
			ServerComWork.UserPrefs.SetWorld(world.world_id, world.name);
			ServerComWork.UserPrefs.Save();
			SceneManager.LoadLevel(AppGlobal.worldSelectOrigin == AppGlobal.WorldSelectOrigin.OPTION ? "Option" : "title");
			return resp;
		}
	}

	/// <summary>
	/// The root of "UserNameEntry": the player's name typed into the field Name; Regist registers it, then logs in
	/// (LOGIN) and goes to the scene of the account's start step, as the title does.
	/// </summary>
	public class UserNameEntryRoot : MonoBehaviour
	{
		UITextField m_name;

		private void Awake() { m_name = KCIDEntryRoot.Field(transform, "Name"); }

		public void Regist()
		{
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(StartSequenceReq.callDelegate_RegistUser(true, m_name.Text, Delegate_RegistUser, null));
		}

		CIResponse Delegate_RegistUser(ServerWebRequest req)
		{
			var resp = new CIResponse();
			StartSequenceReq.Parse_RegistUser(req.stReturn, resp, new SEQ_RegistUser());
			if (resp.res_code == 0 && ServerWebAccessMain.Wakeup()) ServerWebAccessMain.Request(BasePlayerLogin.callDelegate(true, Delegate_LOGIN, null));
			else IndicatorView.Stop();
			return resp;
		}

		CIResponse Delegate_LOGIN(ServerWebRequest req)
		{
			var resp = new BasePlayerLoginResponse();
			BasePlayerLogin.Parse(req.stReturn, resp);
			IndicatorView.Stop();
			if (resp.res_code != 0) return resp;
			ServerWebAccessMain.BaseRealTime = resp.m_loginInfo.real_tm_msec;
			ServerWebAccessMain.BaseGameTime = resp.m_loginInfo.game_tm_sec;
			SceneManager.LoadLevel(StartSequenceReq.GetLoginNextScene(resp.m_loginInfo.start_seq));
			return resp;
		}
	}
}
