// Stand-in for the Unity engine: Application (scene loads go to the player through Engine).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_dataDir;

		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static bool isLoadingLevel { get; internal set; }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static int targetFrameRate { get; set; } = 30;
		public static bool isPlaying { get { return true; } }
		public static bool isQuitting { get; private set; }

		/// <summary>The folder for files the game keeps (PlayerPrefs); GAME_DATA_DIR, else ~/.game-player.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_dataDir == null)
				{
					s_dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(s_dataDir))
						s_dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-player");
				}
				Directory.CreateDirectory(s_dataDir);
				return s_dataDir;
			}
			set { s_dataDir = value; }
		}

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { var op = new AsyncOperation { sceneName = name }; Engine.RequestLoad(name, true, op); return op; }
		/// <summary>
		/// Only sets isQuitting and logs the call, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
		/// <summary>
		/// Only logs the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
}
