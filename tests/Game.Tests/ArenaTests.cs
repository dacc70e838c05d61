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
			// The load check only proves the scene name changed; the hundred frames after it give
			// the arena top time to build its mode list before a test reads or taps it.
			Player.GamePlayer.Frames(100);
		}

		/// <summary>
		/// Matches on the end of any dump line, so a suffix such as "Text: Weekly prize" passes for
		/// any object whose line ends that way, whatever its path.
		/// </summary>
		static bool Shows(string end) { return Player.GamePlayer.Dump().Any(l => l.EndsWith(end)); }

		// The arena top's list scrolled to the mode at that place (0 rank, 1 event, 2 free, 3 trial, 4 raid, 5 debris raid).
		static void ScrollToMode(int place)
		{
			// One right scroll per place, with 20 frames after each: place 3 taps three times over
			// 60 frames, and place 0 taps nothing, leaving the rank mode shown.
			for (int i = 0; i < place; i++)
			{
				Player.GamePlayer.Tap("TapScrollRight");
				Player.GamePlayer.Frames(20);
			}
		}

		[Fact]
		public void ThePrizeWindowShowsThePrizeWithThePlayersPlace()
		{
			OpenArena();
			Player.GamePlayer.Tap("TapPrize");
			// Up to 100 frames for the prize window to show the player's place, which the server's
			// prize answer supplies.
			Assert.True(Engine.RunUntil(() => Shows("Text: You are at place 4 with 0 points."), 100));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("PrizeWindow(Clone)/") && l.EndsWith("Text: Weekly prize"));
			Assert.Contains("ArenaPrize.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheModeListSelectsTheModeItStopsOn()
		{
			OpenArena();
			// The list opens on place 0, the rank mode; a single right scroll must bring the event
			// duel's text.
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
			// Only the first slot is waited for; the other two are read right after, with no
			// further frames.
			Assert.True(Engine.RunUntil(() => Shows("ArenaUnitWindow(Clone)/SlotFU/m_PrefabMonster(Clone)/m_StatusSpriteText: 120"), 100));
			Assert.True(Shows("ArenaUnitWindow(Clone)/SlotFC/m_PrefabMonster(Clone)/m_StatusSpriteText: 100"));
			Assert.True(Shows("ArenaUnitWindow(Clone)/SlotBU/m_PrefabMonster(Clone)/m_StatusSpriteText: 90"));
			Assert.Contains("ArenaDuelEntry.do 0", m_server.Log);

			Player.GamePlayer.Tap("CloseButton");
			// GameObject.Find returns null once the window is destroyed or inactive, so either way
			// of closing passes.
			Assert.True(Engine.RunUntil(() => GameObject.Find("ArenaUnitWindow(Clone)") == null, 30));
			Assert.Empty(Engine.Exceptions);
		}

		// A rank duel from the arena top, won against Corvin (21 rank points), played to its result.
		void FightRankDuel()
		{
			OpenArena();
			Player.GamePlayer.Tap("TapList");
			// Opening the rank list puts up a dialog first; it is closed with OK, and one frame
			// passes before the duel button is tapped.
			Assert.True(Engine.RunUntil(() => ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY, 200));
			Player.GamePlayer.Tap("OkButton");
			Player.GamePlayer.Frames(1);
			Player.GamePlayer.Tap("DuelButton");
			Assert.True(Engine.RunUntil(() => GameObject.Find("DuelListConfirmWindow(Clone)") != null, 60));
			Player.GamePlayer.Tap("OkButton");
			// Up to 700 frames for the replay to reach its result line.
			Assert.True(Engine.RunUntil(() => Shows("Text: Demo vs Corvin: Demo wins"), 700));
		}

		[Fact]
		public void TheRankShopSellsWhatThePointsCoverAndRefusesWhatTheyDoNot()
		{
			FightRankDuel();
			// Back through the duel list and the arena top to the rank shop.
			Player.GamePlayer.Tap("TapDuel");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "DuelList", 100));
			// Coming back to the duel list brings up the dialog again, and it must be closed
			// before TapReturn.
			Assert.True(Engine.RunUntil(() => ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY, 200));
			Player.GamePlayer.Tap("OkButton");
			Player.GamePlayer.Frames(10);
			Player.GamePlayer.Tap("TapReturn");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ArenaTop", 100));
			Player.GamePlayer.Frames(100);
			Player.GamePlayer.Tap("TapPurchase");
			Assert.True(Engine.RunUntil(() => Shows("ArenaPointShopApplication/textPoint: 21"), 300));
			// The dialog is held by reference because GameObject.Find skips inactive objects, and
			// the checks below need to see it inactive as well as active.
			var dialog = UnityEngine.Object.FindObjectOfType<ArenaPointShopApplication>().dialogCheckBuy;

			// The 100-point unit is more than the points: its row opens no dialog.
			Player.GamePlayer.Tap("2/TapBuy");
			Player.GamePlayer.Frames(5);
			Assert.False(dialog.gameObject.activeSelf);

			// The 20-point goods (listed first, as it can be bought): the dialog's OK buys it.
			Player.GamePlayer.Tap("1/TapBuy");
			Player.GamePlayer.Frames(5);
			Assert.True(dialog.gameObject.activeSelf);
			Player.GamePlayer.Tap("TapOK");
			// 21 points less the 20-point goods leaves 1.
			Assert.True(Engine.RunUntil(() => Shows("ArenaPointShopApplication/textPoint: 1"), 100));
			// The goods' count reads "4/5" after the purchase.
			Assert.True(Shows("ListItemN_Etc(Clone)/textNum: 4/5"));
			Assert.Contains("RankArenaShopBuy.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheRankingsShowTheSeedsEventAsATabThatListsTheEventDuelPoints()
		{
			OpenFromCity("PushOtherButton", "City");
			Player.GamePlayer.Frames(5);
			Player.GamePlayer.Tap("Ranking");
			// The ranking scene must first show the event tab; 30 frames pass before it is tapped.
			Assert.True(Engine.RunUntil(() => Shows("m_EventTab(Clone): Event"), 300));
			Player.GamePlayer.Frames(30);
			Player.GamePlayer.Tap("m_EventTab(Clone)");
			Assert.True(Engine.RunUntil(() => Shows("EventView(Clone)/m_ScoreCaption: Duel points") && Shows("m_RankingButtonName: Demo"), 100));
			// Each name is the text after the line's last space, so "…/m_RankingButtonName: Demo"
			// gives "Demo". Only rows under the event view's scroll list count, in dump order.
			var names = Player.GamePlayer.Dump().Where(l => l.Contains("EventView(Clone)/m_ScrollList/Mover/") && l.Contains("m_RankingButtonName: "))
				.Select(l => l.Substring(l.LastIndexOf(' ') + 1));
			Assert.Equal(new[] { "Dasha", "Brenna", "Corvin", "Demo" }, names);
			Assert.True(Shows("BGNormalTitle2: Event duel week"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheAllianceRankingAfterTheRankTotalTabAsksTheNormalRanking()
		{
			OpenFromCity("PushOtherButton", "City");
			Player.GamePlayer.Frames(5);
			Player.GamePlayer.Tap("Ranking");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Ranking", 100));
			Player.GamePlayer.Frames(100);
			Player.GamePlayer.Tap("TapRankTotalTab");
			// The rank-total request must be logged before the alliance tab is tapped, so the
			// check below can show that a later request followed it.
			Assert.True(Engine.RunUntil(() => m_server.Log.Contains("RankArenaTotalRanking.do 0"), 100));
			Player.GamePlayer.Frames(10);
			Player.GamePlayer.Tap("TapAlliance");
			Assert.True(Engine.RunUntil(() => Shows("Alliance/m_ScrollList/Mover/UIListItemContainer(Clone)/m_RankingAllianceButtonName: Iron Wolves"), 100));
			// The latest logged request ending in ".do 0" must be Ranking.do, not
			// RankArenaTotalRanking.do, even though the rank-total tab came just before. Last
			// throws if no entry ends that way.
			Assert.Equal("Ranking.do 0", m_server.Log.Last(l => l.EndsWith(".do 0")));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void FromARankDuelsReplayTheReportAndItsDuelButtonLeadBackToTheRankList()
		{
			FightRankDuel();
			Player.GamePlayer.Tap("TapReport");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ReportBattle", 100));
			Assert.True(Engine.RunUntil(() => Shows("ReportBattleApplicationScript/CardControl/m_AttackCommander: Aldo Lv5>5"), 200));
			Player.GamePlayer.Tap("TapDuel");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "DuelList", 100));
			// Exactly two duel-list requests are expected: the one from FightRankDuel's opening of
			// the list, and the one this return makes.
			Assert.True(Engine.RunUntil(() => m_server.Log.Count(l => l == "RankArenaDuelList.do 0") == 2, 200));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void APrefetchWithNothingToAskLeavesTheRequestQueueAsleep()
		{
			GoToCity();
			Player.GamePlayer.Frames(100);
			// Both delegates return null and the last two arguments are null, so the prefetch has
			// nothing to ask; after five frames its mode must still be NONE.
			CommonPrefetch.Start(dlgt => null, dict => null, null, null);
			Player.GamePlayer.Frames(5);
			Assert.Equal(CommonPrefetch.EXEC_MODE.NONE, CommonPrefetch.Mode);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheEventDuelListsTheOpponentsOnlyAndItsDuelIsReplayedToTheResult()
		{
			OpenArena();
			ScrollToMode(1);
			Player.GamePlayer.Tap("TapList");
			// Waits for the last row's points; then each " pt" line under the scroll list is cut
			// after ": ", giving "90 pt", "60 pt" and "20 pt" in dump order.
			Assert.True(Engine.RunUntil(() => Shows("m_PrefabListItem(Clone)/m_Custom1_1: 20 pt"), 200));
			var points = Player.GamePlayer.Dump().Where(l => l.EndsWith(" pt") && l.Contains("m_ScrollList/Mover/")).Select(l => l.Substring(l.IndexOf(": ") + 2));
			Assert.Equal(new[] { "90 pt", "60 pt", "20 pt" }, points);
			// The last row's duel: Corvin.
			Player.GamePlayer.Tap("DuelButton");
			Assert.True(Engine.RunUntil(() => GameObject.Find("DuelListConfirmWindow(Clone)") != null, 60));
			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => Shows("Text: Demo vs Corvin: Demo wins"), 700));
			// The event duel goes through ArenaBattle.do, while the rank duel in FightRankDuel
			// uses its own flow.
			Assert.Contains("ArenaBattle.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		// From the mode's list, the entry chosen goes to unit edit, whose menu bar button fights it and the replay plays to its result.
		[Theory]
		[InlineData(3, "TrialList", "First trial", "TrialButton", "ExamArenaBattle.do 0", "Text: Demo vs First trial: Demo wins")]
		[InlineData(4, "RaidList", "Stone Golem 800/800", "RaidButton", "RaidArenaBattle.do 0", "Text: Demo vs Stone Golem: Stone Golem wins")]
		[InlineData(5, "DebrisRaidList", "Debris Wyrm 600/600", "DebrisRaidButton", "DebrisArenaBattle.do 0", "Text: Demo vs Debris Wyrm: Debris Wyrm wins")]
		public void AnEntryOfTheTrialRaidOrDebrisListIsFoughtFromUnitEditAndReplayed(int mode, string list, string entry, string button, string battle, string result)
		{
			OpenArena();
			// The mode numbers 3, 4 and 5 are places for ScrollToMode, so the raid case taps right
			// four times.
			ScrollToMode(mode);
			Player.GamePlayer.Tap("TapList");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == list, 100));
			Assert.True(Engine.RunUntil(() => Shows("ListItem(Clone)/Text: " + entry), 100));
			// The tap path is the entry text with a trailing slash, for example "Stone Golem
			// 800/800/".
			Player.GamePlayer.Tap(entry + "/");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "UnitEdit", 100));
			// Unit edit is given a hundred frames to build its menu bar before the mode's button
			// is tapped.
			Player.GamePlayer.Frames(100);
			Player.GamePlayer.Tap(button);
			Assert.True(Engine.RunUntil(() => GameObject.Find("ExecConfirmWindow(Clone)") != null, 30));
			Player.GamePlayer.Tap("OkButton");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "AnimationLog", 100));
			Assert.True(Engine.RunUntil(() => Shows(result), 600));
			// Both the unit entry and the mode's own battle request must have reached the server.
			Assert.Contains("ArenaUnitEntry.do 0", m_server.Log);
			Assert.Contains(battle, m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
