using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Sound, the back key and the start-up screens, through the player's steps against the server stand-in.</summary>
	public class PlatformTests : ThroughServer
	{
		[Fact]
		public void TheCityOpensWithItsMusicAndItsNoticeWindowSounds()
		{
			GoToCity();
			Assert.True(Engine.RunUntil(() => AudioSource.Played.Contains("SE_00_WINDOW"), 100));
			Assert.NotNull(Object.FindObjectOfType<PoleGenericWindowScript>());
			// The title's piece, the city's, then the window's effect, each through an AudioSource with its clip.
			Assert.Equal(new[] { "BGM_000", "BGM_010", "SE_00_WINDOW" }, AudioSource.Played);
			var music = GameObject.Find("BGMManager").GetComponent<AudioSource>();
			Assert.True(music.isPlaying && music.loop);
			Assert.Equal("BGM_010", music.clip.name);
			Assert.Equal("SE_00_SELECT", SEManager.GetSEInstance("SE_00_SELECT").GetComponent<AudioSource>().clip.name);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void BackLeavesTheRuinsForTheCityWhereItAsksTheDeviceWhetherToQuit()
		{
			OpenFromCity("PushRuinButton", "RuinList");
			Assert.True(Engine.RunUntil(() => m_server.Log.Contains("RuinsList.do 0"), 200));
			Play("frames 30 back frames 100");
			Assert.Equal("City", Application.loadedLevelName);
			Assert.Null(DeviceDialog.Shown);

			// The city is a top scene: the device's own dialog asks, and its Cancel leaves the game as it was.
			Play("back frames 5");
			Assert.Contains("(device dialog): Quit Application [YES] [CANCEL]", Player.GamePlayer.Dump());
			Play("tap CANCEL frames 5");
			Assert.Null(DeviceDialog.Shown);
			Assert.Equal("City", Application.loadedLevelName);
			Assert.False(Application.isQuitting);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AnAccountThePlayerAlreadyHasIsKeptOnlyOnceTheServerAcceptsIt()
		{
			TestSetup.Start("preboot");
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 300));
			Play("tap HaveAccountButton_cb");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "KCIDEntry", 100));
			Play("text KCID demo0001 text Password wrong tap Regist frames 30");
			Assert.Contains("KCIDInput.do 10404", m_server.Log);
			Assert.Equal(string.Empty, PlayerPrefs.GetString(UserPreferences.KEY_KCID));
			Assert.Equal("KCIDEntry", Application.loadedLevelName);

			Play("tap OkButton frames 5 text Password demo-pass tap Regist");
			Assert.True(Engine.RunUntil(() => m_server.Log.Contains("WorldList.do 0"), 100));
			Assert.Equal("demo0001", PlayerPrefs.GetString(UserPreferences.KEY_KCID));
			Assert.DoesNotContain(m_server.Log, l => l.StartsWith("RegistAccount"));
		}
	}
}
