using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The arena's jobs from its top: prizes, unit entry, the modes, the point shop, rankings and the replays.</summary>
	public class ArenaTests : ThroughServer
	{
		// The city's menu, then the arena top with its modes listed.
		void OpenArena()
		{
			OpenFromCity("PushOtherButton", "City");
			Player.GamePlayer.Frames(5);
			Player.GamePlayer.Tap("ArenaTop");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ArenaTop", 100));
			Player.GamePlayer.Frames(100);
		}

		static bool Shows(string end) { return Player.GamePlayer.Dump().Any(l => l.EndsWith(end)); }

		[Fact]
		public void ThePrizeWindowShowsThePrizeWithThePlayersPlace()
		{
			OpenArena();
			Player.GamePlayer.Tap("TapPrize");
			Assert.True(Engine.RunUntil(() => Shows("Text: You are at place 4 with 0 points."), 100));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("PrizeWindow(Clone)/") && l.EndsWith("Text: Weekly prize"));
			Assert.Contains("ArenaPrize.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheModeListSelectsTheModeItStopsOn()
		{
			OpenArena();
			Assert.True(Shows("m_ModeMessage/m_ScrollList/Mover/TextLine(Clone)/Text: Climb the ranks against other commanders."));
			Player.GamePlayer.Tap("TapScrollRight");
			Assert.True(Engine.RunUntil(() => Shows("m_ModeMessage/m_ScrollList/Mover/TextLine(Clone)/Text: Win in a row for more duel points."), 30));
			// The event duel has prizes and no point shop.
			Assert.True(Shows("ArenaTopApplicationScript/m_PrizeButton: "));
			Assert.False(Shows("ArenaTopApplicationScript/m_PurchaseButton: "));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheUnitWindowShowsTheUnitEnteredForTheModeInItsSlotsAndCloses()
		{
			OpenArena();
			Player.GamePlayer.Tap("TapUnit");
			Assert.True(Engine.RunUntil(() => Shows("ArenaUnitWindow(Clone)/SlotFU/m_PrefabMonster(Clone)/m_StatusSpriteText: 120"), 100));
			Assert.True(Shows("ArenaUnitWindow(Clone)/SlotFC/m_PrefabMonster(Clone)/m_StatusSpriteText: 100"));
			Assert.True(Shows("ArenaUnitWindow(Clone)/SlotBU/m_PrefabMonster(Clone)/m_StatusSpriteText: 90"));
			Assert.Contains("ArenaDuelEntry.do 0", m_server.Log);

			Player.GamePlayer.Tap("CloseButton");
			Assert.True(Engine.RunUntil(() => GameObject.Find("ArenaUnitWindow(Clone)") == null, 30));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
