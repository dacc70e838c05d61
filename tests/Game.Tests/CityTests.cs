using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The city hub, the world map, the area select and trade, as the README's steps take them.
	public class CityTests : ThroughServer
	{
		static City TheCity { get { return UnityEngine.Object.FindObjectOfType<City>(); } }

		// The city, its notice and its feed closed with OK: the town in its normal mode.
		void ToNormalCity()
		{
			GoToCity();
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<InfoWindowScript>() != null, 100));
			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<FeedWindowScript>() != null, 100));
			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => TheCity.Mode == City.EXEC_MODE.EM_NORMAL, 100));
		}

		[Fact]
		public void TheCityShowsItsFeedWhichOkDismissesAndReachesItsNormalMode()
		{
			GoToCity();
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<InfoWindowScript>() != null, 100));
			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<FeedWindowScript>() != null, 100));
			Player.GamePlayer.Frames(1);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("FeedWindow(Clone)") && l.EndsWith("Your lumber camp reached level 1.\nA ruin was captured."));
			Assert.NotEqual(City.EXEC_MODE.EM_NORMAL, TheCity.Mode);

			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => TheCity.Mode == City.EXEC_MODE.EM_NORMAL, 100));
			Assert.True(TheCity.enabled);
			Assert.Contains("SendFeed.do 0", m_server.Log);
			// Dismissed: the town's next reply brings no feed.
			City.Reload();
			Assert.True(Engine.RunUntil(() => m_server.Log.Count(l => l == "Town.do 0") == 2 && TheCity.Mode == City.EXEC_MODE.EM_NORMAL, 100));
			Assert.Null(TheCity.TownData.feed);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
