/*
 * Walks the game through its screens against the local server from the ThroughServer base. Each
 * test reaches a scene through GoToCity or OpenFromCity, or by tapping through from preboot. It
 * then reads the screen from Player.GamePlayer.Dump lines of the form "path: value" and checks
 * which API calls the server logged as "Name.do code". Most tests end by asserting that
 * Engine.Exceptions is empty. Two tests start from preboot themselves, so they set the server
 * address after TestSetup, and one restarts the game to test a second run against the same server.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartThroughServerTests : ThroughServer
	{
		[Fact]
		public void AReturningPlayerGoesFromTheTitleThroughAuthAndLoginToTheCity()
		{
			// Only log lines ending in ".do 0" are taken, the first four in order: startup check,
			// auth, login, then the push notification update.
			GoToCity();
			Assert.Contains("NotificationSetup", Engine.LoadedScenes);
			Assert.Equal(new[] { "StartupCheck.do 0", "Auth.do 0", "Login.do 0", "PushNotificationUpdate.do 0" },
				m_server.Log.Where(l => l.EndsWith(".do 0")).Take(4));
			// The account signs in as user ID 1.
			Assert.Equal(1, ServerComWork.userID);
		}

		[Fact]
		public void TheTitleTakesStartAgainOnceTheServerCouldNotBeReached()
		{
			TestSetup.Start("preboot");
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
			// The account, password and world go into PlayerPrefs before the title loads, so the
			// title has a returning player to start.
			PlayerPrefs.SetString(UserPreferences.KEY_KCID, "demo0001");
			PlayerPrefs.SetString(UserPreferences.KEY_PASSWORD, "demo-pass");
			PlayerPrefs.SetInt(UserPreferences.KEY_WORLD_ID, 1);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 300));
			// Disposing the server mid-test makes the start request fail with a refused
			// connection, which the error dialog shows.
			m_server.Dispose();
			Play("tap StartButton_cb frames 200");
			Assert.Contains("ErrorDialog/ErrorDialogWindow/Message: Connection refused", Player.GamePlayer.Dump());
			Play("tap OkButton frames 30");

			// A fresh server on a new free port, disposed by using var at the end of the test,
			// separate from m_server.
			using var server = new Server(Server.FreePort(), Path.Combine(AppContext.BaseDirectory, "seed.json")) { Output = System.IO.TextWriter.Null };
			server.Start();
			Player.GamePlayer.UseServer("127.0.0.1:" + server.Port);
			Play("tap StartButton_cb");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "City", 300));
			// The new server's log opens with Auth then Login, so the retry begins with
			// authentication and no startup check is logged first.
			Assert.Equal(new[] { "Auth.do 0", "Login.do 0" }, server.Log.Take(2));
		}

		[Fact]
		public void TheCityShowsTheServersNoticeInAWindowThatOkCloses()
		{
			GoToCity();
			// Town.do's notice comes up in a PoleGenericWindowScript; the window is kept so its
			// Status can be read after OK.
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<PoleGenericWindowScript>() != null, 100));
			var window = UnityEngine.Object.FindObjectOfType<PoleGenericWindowScript>();
			var shown = Player.GamePlayer.Dump();
			Assert.Contains(shown, l => l.EndsWith("InfoWindowScript/Message0: Welcome to your town."));
			Assert.Contains(shown, l => l.EndsWith("InfoWindowScript/Message1: Tap a facility to build it up."));
			Assert.Contains("Town.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);

			Assert.True(Player.GamePlayer.Tap("OkButton"));
			Engine.Frame();
			Assert.Equal(PoleGenericWindowScript.STATUS.OK, window.Status);
			// One frame after OK the window reports STATUS.OK and has been destroyed; Assert.False
			// holds because a destroyed Unity object converts to false.
			Assert.False(window);
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("InfoWindowScript"));
		}

		[Fact]
		public void AFirstRunMakesTheAccountThatTheSecondRunSignsInWith()
		{
			TestSetup.Start("preboot");
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 300));
			// New goes to KCIDEntry, where the KCID and password are entered; World2 appears once
			// the world list has come back.
			Player.GamePlayer.Tap("NewButton_cb");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "KCIDEntry", 100));
			Player.GamePlayer.Text("KCID", "newcomer");
			Player.GamePlayer.Text("Password", "secret");
			Player.GamePlayer.Tap("Regist");
			Assert.True(Engine.RunUntil(() => GameObject.Find("World2") != null, 100));
			Player.GamePlayer.Tap("World2");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 100));
			// The new account and world 2 are saved to PlayerPrefs, and the second run signs in
			// with them.
			Assert.Equal("newcomer", PlayerPrefs.GetString(UserPreferences.KEY_KCID));
			Assert.Equal(2, PlayerPrefs.GetInt(UserPreferences.KEY_WORLD_ID));
			Player.GamePlayer.Tap("StartButton_cb");
			// A new player starts at the opening.
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "OpeningStart", 100));

			TestSetup.Restart("preboot");
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 300));
			Player.GamePlayer.Tap("StartButton_cb");
			// Known now, but without a name yet.
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "UserNameEntry", 100));
			// The server gave this new account ID 3, but it still needs a name, hence
			// UserNameEntry.
			Assert.Equal(3, ServerComWork.userID);
			Player.GamePlayer.Text("Name", "Newcomer");
			Player.GamePlayer.Tap("Regist");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "OpeningStart", 100));
			// StartupCheck lines are left out. The first run's start logs Auth with no Login
			// before the opening; the second logs Auth, then RegistUser for the name, then Login.
			Assert.Equal(new[] { "RegistAccount.do 0", "WorldList.do 0", "WorldSelect.do 0", "Auth.do 0", "Auth.do 0", "RegistUser.do 0", "Login.do 0" },
				m_server.Log.Where(l => l.Contains(".do") && !l.StartsWith("StartupCheck")));
		}

		[Fact]
		public void TheFootersMailButtonOpensTheInboxWithTheServersMail()
		{
			OpenFromCity("PushMailButton", "Mail");
			Player.GamePlayer.Tap("TapMail");
			// The inbox is requested only after TapMail; 5 more frames let its rows fill in before
			// the dump.
			Assert.True(Engine.RunUntil(() => m_server.Log.Contains("MailInBox.do 0"), 100));
			Engine.RunUntil(() => false, 5);
			var shown = Player.GamePlayer.Dump();
			Assert.Contains("MailBoxScript/m_PageNumText: 1/1", shown);
			// A mail row's text ends with "Admin", a newline and "Welcome".
			Assert.Contains(shown, l => l.EndsWith(": Admin\nWelcome"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheOtherMenusShopButtonOpensTheShopWhereAPackIsListedAndDrawn()
		{
			OpenFromCity("PushOtherButton", "City");
			Player.GamePlayer.Frames(5);
			Player.GamePlayer.Tap("Shop");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Shop", 100));
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<PoleGenericWindowScript>() != null, 200));
			var shown = Player.GamePlayer.Dump();
			// The owned count is the text after the space in the OwnMonster line; the draw below
			// must raise it by one.
			int own = int.Parse(shown.Single(l => l.StartsWith("ShopPackAppScript/OwnMonster: ")).Split(' ')[1]);
			Assert.Contains("ShopPackAppScript/MaxMonster: 50", shown);
			Assert.Contains(shown, l => l.EndsWith("InfoWindowScript/Message0: Welcome to the shop"));
			Assert.Contains("Gacha.do 0", m_server.Log);

			// The notice closed, the packs are listed and the first, where the list rests, is chosen.
			Player.GamePlayer.Tap("OkButton");
			Player.GamePlayer.Frames(30);
			shown = Player.GamePlayer.Dump();
			// Five PackRow rows are counted, one line each for m_InfoText1.
			Assert.Equal(5, shown.Count(l => l.Contains("PackRow(Clone)/m_InfoText1: ")));
			Assert.Contains("ShopPackAppScript/m_PackName: Standard Pack", shown);
			Assert.Contains("ShopPackAppScript/PackBuyButtons/BuyButton1/m_NameText: Ticket x1", shown);

			// One draw with a ticket: confirmed, drawn, its card shown; the box holds one more.
			Player.GamePlayer.Tap("BuyButton1");
			Player.GamePlayer.Frames(30);
			Player.GamePlayer.Tap("OkButton");
			// After OK confirms the draw, the card window is awaited, then the owned count on its
			// own, since the two update separately.
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<ShopPackCardWindowScript>() != null, 300));
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("ShopPackAppScript/OwnMonster: " + (own + 1)), 100));
			Assert.Contains("GachaExec.do 0", m_server.Log);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("ShopPackCardWindow(Clone)/PrefabMonsterWindow(Clone)/m_AttackValueText: "));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheAlliancesBoardListsItsThreads()
		{
			OpenFromCity("PushAllianceButton", "AllianceTOP");
			Player.GamePlayer.Frames(100);
			Player.GamePlayer.Tap("TapBBS");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "AllianceBBS_TOP", 100));
			// Thread rows fill in only after the board's data arrives, so the title is polled for
			// rather than read at once.
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("ThreadRow(Clone)/m_Title: Plans for this week")), 200));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("ThreadRow(Clone)/m_PlayerName: Aki"));
			Assert.Contains("AllianceBbs.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheFootersProfileButtonShowsThePlayersProfileAndAPastSeasonsHistory()
		{
			OpenFromCity("PushProfileButton", "ProfileTop");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("ProfileTopApplicationScript/m_ItemScript/m_UserName: Demo"), 200));
			Assert.Contains("UserProfile.do 0", m_server.Log);

			// The seasons window, then the first season's history.
			Player.GamePlayer.Tap("TapHistorica");
			// The seasons window lists "World 1 Season 2"; tapping Tap loads ProfileHistory, which
			// shows Season 1 with personal rank 12 from HistoryBookDetail.do.
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("m_TextButton: World 1 Season 2")), 60));
			Player.GamePlayer.Tap("Tap");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ProfileHistory", 100));
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("ProfileHistoryApplicationScript/m_TextScript/m_Season: Season 1"), 200));
			Assert.Contains("ProfileHistoryApplicationScript/m_TextScript/m_PersonalRank: 12", Player.GamePlayer.Dump());
			Assert.Contains("HistoryBookDetail.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheFootersAllianceButtonGoesThroughTheBootToThePlayersAlliance()
		{
			OpenFromCity("PushAllianceButton", "AllianceTOP");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("AllianceTopAppScript/m_TextAllianceName: Dawn Order"), 200));
			var shown = Player.GamePlayer.Dump();
			// Member count 2 of 10 and leader Demo are read once the alliance name has appeared;
			// AllianceBoot in the loaded scene list shows the route passed through it.
			Assert.Contains("AllianceTopAppScript/m_TextMember: 2/10", shown);
			Assert.Contains("AllianceTopAppScript/m_TextLeaderName: Demo", shown);
			Assert.Contains("AllianceBoot", Engine.LoadedScenes);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ARankDuelFromTheArenaIsFoughtItsReplayPlaysToTheResultAndItsReportFollows()
		{
			OpenFromCity("PushOtherButton", "City");
			Player.GamePlayer.Frames(5);
			Player.GamePlayer.Tap("ArenaTop");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ArenaTop", 100));
			Player.GamePlayer.Frames(100);
			Player.GamePlayer.Tap("TapList");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "DuelList", 100));
			// DuelList opens with an error dialog displayed, which OK dismisses before the duel
			// button can be tapped.
			Assert.True(Engine.RunUntil(() => ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY, 100));
			Player.GamePlayer.Tap("OkButton");
			Player.GamePlayer.Frames(1);
			Player.GamePlayer.Tap("DuelButton");
			Assert.True(Engine.RunUntil(() => GameObject.Find("DuelListConfirmWindow(Clone)") != null, 60));
			Player.GamePlayer.Tap("OkButton");
			// Confirming the duel loads AnimationLog, and up to 600 is allowed for the replay to
			// reach its result text.
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "AnimationLog", 100));
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("Text: Demo vs Corvin: Demo wins")), 600));
			Assert.Contains("RankArenaBattle.do 0", m_server.Log);
			// Both the battle call and the report detail call have been logged by the time the
			// replay shows its result.
			Assert.Contains("ReportBattleDetail.do 0", m_server.Log);

			// From the replay (its arena buttons): the battle's report with both sides' commanders.
			Player.GamePlayer.Tap("TapReport");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ReportBattle", 100));
			// The report scene fills in the attacking commander first; the defending name is then
			// read from the same dump source.
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("ReportBattleApplicationScript/CardControl/m_AttackCommander: Aldo Lv5>5"), 200));
			Assert.Contains("ReportBattleApplicationScript/m_DefenseNameText: Corvin(Red Dawn)", Player.GamePlayer.Dump());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheRankingsListThePlayersByTheirScore()
		{
			OpenFromCity("PushOtherButton", "City");
			Player.GamePlayer.Frames(5);
			Player.GamePlayer.Tap("Ranking");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Ranking", 100));
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("m_RankingButtonName: Demo")), 200));
			// Each name is the text after the line's last space, so a name containing a space
			// would be cut to its last word; the expected order is the list's order on screen.
			var names = Player.GamePlayer.Dump().Where(l => l.Contains("PersonalAll/m_ScrollList/Mover/") && l.Contains("m_RankingButtonName: ")).Select(l => l.Substring(l.LastIndexOf(' ') + 1));
			Assert.Equal(new[] { "Dasha", "Demo", "Settler", "Brenna", "Corvin" }, names);
			Assert.Contains("Ranking.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheFootersUnitButtonShowsTheUnitsWithTheirMonsters()
		{
			OpenFromCity("PushUnitButton", "UnitEdit");
			// Unit 0's card at position 1 is waited for, then the card at position 0 is checked
			// with status text 10.
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("Unit 0/Position 1/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 12")), 200));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("Unit 0/Position 0/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 10"));
			Assert.Contains("MonsterView.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheRuinButtonListsTheRuinsBeingTakenAndTheTakenOnes()
		{
			OpenFromCity("PushRuinButton", "RuinList");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("m_RuinTitle: Ancient Gate")), 200));
			// Titles are the text after "m_RuinTitle: " (13 characters), in list order; m_TabAll's
			// value is " (3)" with a leading space.
			var titles = Player.GamePlayer.Dump().Where(l => l.Contains("/Mover/") && l.Contains("m_RuinTitle: ")).Select(l => l.Substring(l.IndexOf("m_RuinTitle: ") + 13));
			Assert.Equal(new[] { "Sunken Shrine", "Broken Tower", "Ancient Gate" }, titles);
			Assert.Contains("RuinApplicationScript/m_TabAll:  (3)", Player.GamePlayer.Dump());
			Assert.Contains("RuinsList.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheArenasShopListsItsGoodsWithTheirPricesAndThePlayersPoints()
		{
			OpenFromCity("PushOtherButton", "City");
			Player.GamePlayer.Frames(5);
			Player.GamePlayer.Tap("ArenaTop");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ArenaTop", 100));
			Player.GamePlayer.Frames(100);
			Player.GamePlayer.Tap("TapPurchase");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ArenaPointShop", 100));
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("ArenaPointShopApplication/textPoint: 0"), 200));
			// Only goods lines priced 100 or 20 are counted, and exactly two must be found, with
			// points shown as 0.
			var prices = Player.GamePlayer.Dump().Where(l => l.EndsWith("(Clone)/textPrice: 100") || l.EndsWith("(Clone)/textPrice: 20"));
			Assert.Equal(2, prices.Count());
			Assert.Contains("RankArenaShop.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
