using UnityEngine;

/// <summary>
/// The "now loading" indicator of the City and its panels. Start shows it; Stop hides it. A Start
/// for a server request (is_request true) hides it by itself once the server access has finished,
/// so the request's answer needs no Stop; the others wait for Stop.
/// </summary>
public static class SimIndicator
{
	private const string WATCHER_NAME = "SimIndicator";

	private static Watcher s_Watcher = null;

	public static void Start()
	{
		Start(false);
	}

	public static void Start(bool is_request)
	{
		IndicatorView.Start();
		if (is_request)
		{
			if (s_Watcher == null)
			{
				GameObject obj = new GameObject(WATCHER_NAME);
				SceneManager.AppendSceneRoot(obj);
				s_Watcher = obj.AddComponent<Watcher>();
			}
			s_Watcher.Begin();
		}
	}

	public static void Stop()
	{
		if (s_Watcher != null)
		{
			s_Watcher.End();
		}
		IndicatorView.Stop();
	}

	// Hides the indicator once the server access has gone back to waiting. The request is queued
	// in the same frame as Start, so it is checked from the next frame on.
	private class Watcher : MonoBehaviour
	{
		private bool m_IsWatching = false;
		private int m_StartFrame = 0;

		public void Begin()
		{
			m_IsWatching = true;
			m_StartFrame = Time.frameCount;
		}

		public void End()
		{
			m_IsWatching = false;
		}

		void Update()
		{
			if (!m_IsWatching || Time.frameCount <= m_StartFrame)
			{
				return;
			}
			if (ServerWebAccessMain.IsIdle())
			{
				m_IsWatching = false;
				IndicatorView.Stop();
			}
		}

		void OnDestroy()
		{
			if (s_Watcher == this)
			{
				s_Watcher = null;
			}
		}
	}
}
