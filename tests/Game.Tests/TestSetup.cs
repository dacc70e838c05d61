using System;
using System.IO;
using Xunit;

// The engine stand-in keeps one scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	static class TestSetup
	{
		/// <summary>Starts the player at a scene with its own fresh data folder (PlayerPrefs).</summary>
		public static void Start(string scene)
		{
			var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			UnityEngine.Application.persistentDataPath = dir;
			Restart(scene);
		}

		/// <summary>Starts the player again at a scene, with the data (PlayerPrefs) that the last run left.</summary>
		public static void Restart(string scene)
		{
			UnityEngine.PlayerPrefs.Reload();
			// A new run starts before AUTH: requests go to the auth host, not to a game server from an earlier test.
			ServerComWork.SetAuthInfo(-1, null, null, null, null);
			Player.GamePlayer.Start(scene);
		}
	}
}
