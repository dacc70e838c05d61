/*
 * Runs once at startup. Start optionally creates a send object when the native parameter is
 * non-empty, registers for notifications, and enters REGIST_WAIT. The next Update sends a single
 * push notification settings request and waits in UPLOAD_WAIT. The response handler sets NEXT
 * whatever the result, so the next frame moves to MAX and loads either the Ending or the City
 * scene.
 */
using UnityEngine;

public class NotificationSetup : MonoBehaviour
{
	protected enum State {
		INIT = 0,
		REGIST_WAIT,
		UPLOAD_WAIT,
		NEXT,

		MAX
	}

	protected State	m_state = State.INIT;
	protected float m_timeout = 0.0f;

	private void Start()
	{
		string playbitParamTid = NativeService.GetPlaybitParamTid();
		if(playbitParamTid.Length > 0)
		{
			PlaybitSend.Create();
		}

		string kcid = ServerComWork.UserPrefs.GetKCID();
		BundleInfo.RegistNotification(kcid);

		m_state = State.REGIST_WAIT;

		// 通信中のインジケータを開始
		IndicatorView.Start();
	}

	private void Update()
	{
		switch(m_state) {
		case State.INIT:
			break;

		case State.REGIST_WAIT:
		{
			// Leaving REGIST_WAIT in the same frame means the request is sent only once.
			ServerWebAccessMain.Wakeup();

			ServerWebRequest ws = PushNotificationUpdate.callDelegate(true, pushNotificationUpdate_dlgt, null, ServerComWork.UserPrefs.GetKCID(), (int)ServerComWork.UserPrefs.GetLanguage(), ServerComWork.UserPrefs.GetPushSettings(), null);
			ServerWebAccessMain.Request(ws);

			m_state = State.UPLOAD_WAIT;
		}	break;

		case State.UPLOAD_WAIT:
			break;

		case State.NEXT:
			// Leaves NEXT, so goNext is called only once while the scene loads.
			m_state = State.MAX;
			goNext();
			break;
		}
	}
	
	protected void goNext()
	{
		// 通信中のインジケータを停止
		IndicatorView.Stop();

		// A pending epilogue resets its fields to a login origin with ids -1 and clears the flag
		// before the Ending scene loads. Otherwise City is prefetched and loaded.
		if(AppGlobal.IsEpiloguePlay != 0)
		{
			AppGlobal.EpilogueSeqOrigin = AppGlobal.EPILOGUE_SEQ_ORIGIN.LOGIN;
			AppGlobal.EpilogueSeasonId = -1;
			AppGlobal.EpilogueWorldId = -1;
			AppGlobal.IsEpiloguePlay = 0;
			SceneManager.LoadLevel("Ending");
		}
		else
		{
			CNetworkPrefetch.instance.Prefetch("City");
			SceneManager.LoadLevel("City");
		}
	}

	protected CIResponse pushNotificationUpdate_dlgt(ServerWebRequest req)
	{
		PushNotificationUpdate.Response resp = new PushNotificationUpdate.Response();
		
		try {
			// A parse failure is caught and its message is stored in the response. The state still
			// becomes NEXT, so login moves on even when the upload fails.
			ServerSimpleJSON parser = new ServerSimpleJSON(req.stReturn, true);
			System.Collections.Generic.Dictionary<string, object> result = parser.parse();
			
			do {
				if(ServerUtility.CheckResultCode(result, resp) != 0) {
					break;
				}
			} while(false);
		}
		catch(System.Exception e) {
			if(e != null) {
				resp.error = e.Message;
			}
			else {
				resp.error = null;
			}
		}

		// 次に遷移する
		m_state = State.NEXT;

		return resp;
	}
}
