using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The base of the job tests: the server stand-in on a free loopback port, the client pointed at it, and the
	/// start as the README runs it (the seed's account, the title, the city).
	/// </summary>
	public abstract class ThroughServer : IDisposable
	{
		protected readonly Server m_server;

		protected ThroughServer()
		{
			m_server = new Server(Server.FreePort(), Path.Combine(AppContext.BaseDirectory, "seed.json")) { Output = System.IO.TextWriter.Null };
			m_server.Start();
		}

		public void Dispose() { m_server.Dispose(); }

		/// <summary>Runs the player's steps as the README writes them ("tap X frames 5 ..."; a quoted value may hold spaces).</summary>
		protected static void Play(string steps)
		{
			var list = new List<string>();
			for (int i = 0; i < steps.Length; i++)
			{
				if (steps[i] == ' ') continue;
				int end = steps[i] == '"' ? steps.IndexOf('"', i + 1) : steps.IndexOf(' ', i);
				if (end < 0) end = steps.Length;
				list.Add(steps[i] == '"' ? steps.Substring(i + 1, end - i - 1) : steps.Substring(i, end - i));
				i = end;
			}
			Player.GamePlayer.Run(list);
		}

		// From the city, once its notice and its feed are closed, a menu's button opens that scene.
		protected void OpenFromCity(string button, string scene)
		{
			ToNormalCity();
			Player.GamePlayer.Tap(button);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == scene, 100));
		}

		// The city, its notice and its feed closed with OK: the town in its normal mode.
		protected void ToNormalCity()
		{
			GoToCity();
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<InfoWindowScript>() != null, 100));
			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<FeedWindowScript>() != null, 100));
			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<City>().Mode == City.EXEC_MODE.EM_NORMAL, 100));
			// The town takes no touch for half a second after its mode changed.
			Player.GamePlayer.Frames(20);
		}

		protected void GoToCity()
		{
			TestSetup.Start("preboot");
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
			// The account the seed holds, as a first run would have saved it.
			PlayerPrefs.SetString(UserPreferences.KEY_KCID, "demo0001");
			PlayerPrefs.SetString(UserPreferences.KEY_PASSWORD, "demo-pass");
			PlayerPrefs.SetInt(UserPreferences.KEY_WORLD_ID, 1);

			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 300));
			Assert.Equal(new[] { "preboot", "bootstrap", "IAPSetup", "StartupCheck", "LoadAsset", "title" }, Engine.LoadedScenes);
			Player.GamePlayer.Tap("StartButton_cb");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "City", 300));
		}
	}
}
