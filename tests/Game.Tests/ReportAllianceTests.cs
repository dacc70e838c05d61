/*
 * Drives the game by play strings against the local test server in m_server, then asserts on the
 * loaded scene, the server's request log and lines of the UI dump. Each log line names a request
 * and its result code: 0 on success, an error code otherwise. Most tests start from the normal
 * city and replay the shared prefixes Duel, Alliance and Profile before their own steps. A play
 * string is a sequence of taps, typed or set text, back presses and frame waits. The frame counts
 * give scenes time to load and replies time to arrive. Most tests end by checking that Engine
 * recorded no exception.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The report list, the replay viewer, the alliance's management and boards, and the profile, through the server stand-in.</summary>
	public class ReportAllianceTests : ThroughServer
	{
		/// <summary>
		/// Goes through the other menu to the arena and its list, then fights a duel whose 600
		/// frames let the battle play out, so that a report against Corvin exists. Tests append
		/// their next steps to this string.
		/// </summary>
		const string Duel = "tap PushOtherButton frames 5 tap ArenaTop frames 200 tap TapList frames 200 tap OkButton frames 10 "
			+ "tap DuelButton frames 30 tap OkButton frames 600";

		/// <summary>
		/// Matches a whole dump line, path and text together. Tests that need only a prefix or
		/// suffix use Contains with a predicate instead.
		/// </summary>
		static bool Shows(string line) { return Player.GamePlayer.Dump().Contains(line); }

		// The city with its notice and feed closed.
		void City() { ToNormalCity(); }

		[Fact]
		public void TheReportListShowsTheArenasReportsWhoseBattleAndReplayOpenFromARow()
		{
			City();
			// The duel puts one arena report in the list, so the page count below reads 1/1.
			Play(Duel + " tap TapReportList frames 200");
			Assert.Equal("Report", Application.loadedLevelName);
			Assert.Contains("ArenaReportList.do 0", m_server.Log);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_PrefabBody(Clone)/m_OtherName: Corvin"));
			// The row's date: today's in Tokyo, as the device writes it for the locale (en_US, MEDIUM).
			string today = DateTimeOffset.UtcNow.ToOffset(TimeSpan.FromHours(9)).ToString("MMM d, yyyy ", CultureInfo.GetCultureInfo("en-US"));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("m_PrefabBody(Clone)/m_TimeStamp: " + today));
			Assert.True(Shows("ReportApplicationScript/m_PageNumber: 1/1"));

			// TapReport under the object named 1, the list's first row, opens that report's
			// battle.
			Play("tap 1/TapReport frames 200");
			Assert.Equal("ReportBattle", Application.loadedLevelName);
			Assert.True(Shows("ReportBattleApplicationScript/m_DefenseNameText: Corvin(Red Dawn)"));
			// The 600 frames let the battle scene load and its log run to the result line.
			Play("tap TapBattleScene frames 600");
			Assert.Equal("AnimationLog", Application.loadedLevelName);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("Text: Demo vs Corvin: Demo wins"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheReplayViewerTakesItsBundlesFromThisMachineAndPlaysItsCommands()
		{
			// Starts from preboot instead of the city: once the title is reached, the viewer's
			// scene is loaded directly.
			TestSetup.Start("preboot");
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 300));
			Play("scene AnimLogViewer frames 600");
			Assert.Equal("AnimLogViewer", Application.loadedLevelName);
			// The address the viewer writes stays unused: the bundles come from the start-up check's.
			Assert.StartsWith("http://127.0.0.1:" + m_server.Port + "/", ServerComWork.stBundleURLFull);
			// The 200 here is the HTTP status of the asset list fetched from the local server.
			Assert.Contains("contents/version_ext_assets.xml 200", m_server.Log);
			Assert.True(Shows("AnimLogViewerApplicationScript/m_Components/m_TextAttack: ATK(ATK)"));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_Subtitles/m_TextArea/m_ScrollList/Mover/TextColumns(Clone)/Column1: (100)"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheReportSearchRefusesAnEmptyNameAndListsTheReportsOfTheNameTyped()
		{
			City();
			// From the replay back to its report, then to the list of the player's own reports.
			Play(Duel + " tap TapReturn frames 200 tap TapReport frames 200");
			Assert.Equal("Report", Application.loadedLevelName);
			Assert.Contains("UserReportList.do 0", m_server.Log);
			// A name search without a name is refused: the window stays.
			Play("tap TapSearch frames 5 tap m_BtnPlayerEnable tap m_BtnDefense tap TapSearch frames 5");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<ReportSearchWindowScript>());
			// With the dialog closed, Open focuses the name field. A name that no report matches
			// closes the window and leaves the list without Corvin.
			Play("tap TapErrorDialog tap Open type Nobody tap TapSearch frames 100");
			Assert.Null(UnityEngine.Object.FindObjectOfType<ReportSearchWindowScript>());
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.EndsWith("m_OtherName: Corvin"));
			// A partial name is enough: "Corv" finds Corvin's report.
			Play("tap TapSearch frames 5 tap Open type Corv tap TapSearch frames 100");
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_PrefabBody(Clone)/m_OtherName: Corvin"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AReportChosenForANewThreadIsPostedWithItAndOpensFromThePost()
		{
			City();
			// The duel runs first so that TapLogAdd has a report to offer. The quoted body keeps
			// its space as one typed token.
			Play(Duel + " tap TapReportList frames 200 tap PushAllianceButton frames 100 tap TapBBS frames 200 tap TapNewBoard frames 100 "
				+ "text m_Title Raid tap TapWrite frames 20 type \"See this\" frames 5 tap TapLogAdd frames 100");
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("ReportSelectWindow(Clone)/m_NormalScrollList/Mover/m_PrefabReport(Clone)/m_OtherName: Corvin"));
			// The report chosen is shown, then taken back to the thread, which goes with it.
			Play("tap 1/TapReport frames 200 tap TapLogAdd frames 200");
			Assert.Equal("AllianceBBS_New", Application.loadedLevelName);
			Assert.True(Shows("AllianceBBS_NewAppScript/m_Title: Raid"));
			// Submitting posts the thread. Raid/Tapped opens it, and the first post's LogShow
			// opens the attached report's battle.
			Play("tap TapSubmit frames 200 tap Raid/Tapped frames 200 tap 1/LogShow frames 200");
			Assert.Contains("AllianceBbsNewThread.do 0", m_server.Log);
			Assert.Equal("ReportBattle", Application.loadedLevelName);
			Assert.True(Shows("ReportBattleApplicationScript/m_DefenseNameText: Corvin(Red Dawn)"));
			Assert.Empty(Engine.Exceptions);
		}

		/// <summary>
		/// Opens the alliance top from the city, with 200 frames for its scene and reply.
		/// </summary>
		const string Alliance = "tap PushAllianceButton frames 200";

		[Fact]
		public void TheAllianceTakesADonationOfTheTownsResourcesAndANewName()
		{
			City();
			// The donation window shows the town's wood, 1500, before any amount is entered.
			Play(Alliance + " tap TapDonate frames 5");
			Assert.True(Shows("SceneRoot/Window_Donation(Clone)/m_TextWood: 1500"));
			Play("text m_EditWood 500 tap OkButton frames 100");
			Assert.Contains("AllianceDonation.do 0", m_server.Log);
			Assert.True(Shows("AllianceTopAppScript/m_TextContribution: 700/1000"));
			// Open focuses the name field before typing. The quotes keep the name's space inside
			// one typed token.
			Play("tap TapAllianceNameChange frames 5 tap Open type \"Dusk Order\" frames 2 tap OkButton frames 100");
			Assert.Contains("AllianceNameChange.do 0", m_server.Log);
			Assert.True(Shows("AllianceTopAppScript/m_TextAllianceName: Dusk Order"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ADonationBeyondTheTownsResourcesIsRefusedAndTheWindowStays()
		{
			City();
			// Asks for 5000 iron. The server answers with its shortage code, and the window stays,
			// still showing 800 iron.
			Play(Alliance + " tap TapDonate frames 5 text m_EditIron 5000 tap OkButton frames 100");
			Assert.Contains("AllianceDonation.do " + GameServer.Api.ErrAllianceShortResources, m_server.Log);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<AllianceDonationWindowScript>());
			Assert.True(Shows("SceneRoot/Window_Donation(Clone)/m_TextIron: 800"));
		}

		[Fact]
		public void TheManagePageListsAJoinRequestAndAcceptingItMakesAMember()
		{
			City();
			Play(Alliance + " tap TapManagement frames 200");
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_PrefabRequest(Clone)/m_PrefabBody(Clone)/m_TextUserName: Eri"));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_PrefabBody(Clone)/m_TextComment: May I join?"));
			// Eri's request is the first row, so 1/TapYes asks to accept her through a
			// confirmation window.
			Play("tap 1/TapYes frames 10");
			Assert.Contains(Player.GamePlayer.Dump(), l => l.StartsWith("SceneRoot/AlcWindow_Confirm(Clone)/") && l.EndsWith(": Accept Eri into the alliance?"));
			Play("tap OkButton frames 100");
			Assert.Contains("AllianceJoinReqAccept.do 0", m_server.Log);
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.EndsWith("m_TextUserName: Eri"));
			// Back on the top, the member count includes Eri: 3 of 10.
			Play("tap TapReturn frames 200");
			Assert.True(Shows("AllianceTopAppScript/m_TextMember: 3/10"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheLeaderNamesASubleaderHandsOverTheLeadershipAndThenAsksToLeave()
		{
			City();
			// In the leader's panel, m_Button2 opens the subleader choice that lists Aki, and
			// m_Button1 then hands the leadership over.
			Play(Alliance + " tap TapManagement frames 200 tap m_Leader/m_Button2 frames 30");
			Assert.True(Shows("SceneRoot/AlcWindow_ChangeSubleader(Clone)/m_List/Mover/m_PrefabItem(Clone)/m_TextName: Aki"));
			Play("tap OkButton frames 100 tap m_Leader/m_Button1 frames 30 tap OkButton frames 100");
			Assert.Contains("AllianceSubleaderSet.do 0", m_server.Log);
			Assert.Contains("AllianceLeaderChangeReq.do 0", m_server.Log);
			// Now a member: the member's buttons, whose first asks to leave.
			Play("tap TapReturn frames 200");
			Assert.True(Shows("AllianceTopAppScript/m_TextLeaderName: Aki"));
			// With Aki leading, the management page shows the member panel, whose m_Button1 sends
			// the leave request.
			Play("tap TapManagement frames 200 tap m_Member/m_Button1 frames 30 tap OkButton frames 100");
			Assert.Contains("AllianceLeaveReq.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AnotherAllianceOpensFromTheAlliancesReportAndTakesTheMembersJoinRequest()
		{
			City();
			// A duel, then the leadership handed over, so that the player may ask to join another alliance.
			Play(Duel + " tap TapReportList frames 200 tap PushAllianceButton frames 200 tap TapManagement frames 200 tap m_Leader/m_Button1 frames 30 "
				+ "tap OkButton frames 100 tap TapReturn frames 200 tap TapLog frames 200");
			// The duel is the alliance's report: the arena and the alliances know the player in the same alliance.
			Assert.Contains("AllianceReportList.do 0", m_server.Log);
			// The alliance report names the player's alliance beside the attacker, and
			// TapDefenseAlliance opens the defender's alliance page.
			Play("tap 1/TapReport frames 200");
			Assert.True(Shows("ReportBattleApplicationScript/m_AttackNameText: Demo(Dawn Order)"));
			Play("tap TapDefenseAlliance frames 300");
			Assert.Equal("AllianceTOPOthers", Application.loadedLevelName);
			Assert.True(Shows("AllianceTopOthersAppScript/m_TextAllianceName: Red Dawn"));
			// TapRequest then m_ButtonState2 sends the join request after a confirmation, which
			// leaves it pending.
			Play("tap TapRequest frames 200 tap m_ButtonState2 frames 10 tap OkButton frames 100");
			Assert.Contains("AllianceJoinReq.do 0", m_server.Log);
			Assert.True(Shows("AllianceRequestAppScript/m_PanelManageRequest/m_TextState2: Your join request is pending."));
			Assert.Empty(Engine.Exceptions);
		}

		const string Profile = "tap PushProfileButton frames 200";

		[Fact]
		public void TheProfilesCommentIsShownWhenTheProfileOpensAgain()
		{
			City();
			// The typed comment is sent at once. Going to the history and returning loads the
			// profile a second time, which is why UserProfile appears twice; the second load shows
			// the saved text.
			Play(Profile + " tap Open type \"Hello there\" frames 60 tap TapHistorica frames 60 tap Tap frames 200 tap TapReturn frames 200");
			Assert.Contains("UserProfileCommentSet.do 0", m_server.Log);
			Assert.Equal(2, m_server.Log.Count(l => l == "UserProfile.do 0"));
			Assert.True(Shows("ProfileTopApplicationScript/m_ItemScript/InputComment: Hello there"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ASeasonWithoutJobsShowsItsHistoryWithoutJobs()
		{
			City();
			// The first season's history lists job levels. TapNext moves to season 2, whose dump
			// has no JobLevel line at all.
			Play(Profile + " tap TapHistorica frames 60 tap Tap frames 200");
			Assert.True(Shows("ProfileHistoryApplicationScript/m_TextScript/JobLevel0: 10"));
			Play("tap TapNext frames 200");
			Assert.True(Shows("ProfileHistoryApplicationScript/m_TextScript/m_Season: Season 2"));
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("/JobLevel"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheProfilesTerritoriesAreListedAndTheTownIsEnteredFromItsWindow()
		{
			City();
			Play(Profile + " tap TapProfielTerritory frames 200");
			Assert.Equal("ProfileTerritory", Application.loadedLevelName);
			Assert.True(Shows("ProfileTerritoryApplicationScript/m_ScrollList/Mover/TerritoryRow(Clone)/territoyName: Demo Town"));
			Assert.True(Shows("ProfileTerritoryApplicationScript/m_ScrollList/Mover/TerritoryRow(Clone)/wood: 1500"));
			// The first row's ChangeButton opens a select window, and its TapMove enters the city.
			Play("tap 1/ChangeButton frames 10");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<ProfileTerritorySelectWindowScript>());
			Play("tap TapMove frames 100");
			Assert.Equal("City", Application.loadedLevelName);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheWarLogShowsAWarsSummaryAndTheBackKeyThenLeavesTheBoards()
		{
			City();
			// A bare "1/" taps the first war-log row itself, which opens its summary in a scroll
			// dialog.
			Play("tap PushAllianceButton frames 100 tap TapBBS frames 200 tap TapTab_WarLog frames 200 tap 1/ frames 30");
			Assert.Contains("WarSummaryList.do 0", m_server.Log);
			Assert.True(Shows("ScrollTextDialog(Clone)/m_ScrollList/Mover/m_BaseText(Clone): Aki occupied a tile at (13,-2)."));
			// With the dialog closed, the back key leaves the boards for the alliance top.
			Play("tap CloseButton frames 5 back frames 100");
			Assert.Equal("AllianceTOP", Application.loadedLevelName);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ABoardsThreadIsReadPostByPostAndTakesAReply()
		{
			City();
			// The thread is picked by its quoted title. The first post's DetailButton opens that
			// post's full text.
			Play("tap PushAllianceButton frames 100 tap TapBBS frames 200 tap \"Plans for this week/Tapped\" frames 200 tap 1/DetailButton frames 30");
			Assert.True(Shows("SceneRoot/BBSResWindow(Clone)/m_WebText: Let's gather wood first."));
			// Back closes the post window. The first TapWrite opens the reply page and the second
			// its text field; the reply, once submitted, returns to the thread.
			Play("back frames 30 tap TapWrite frames 100 tap TapWrite frames 20 type \"Sounds good\" frames 5 tap TapSubmit frames 200");
			Assert.Equal("AllianceBBS_Content", Application.loadedLevelName);
			Assert.Contains("AllianceBbsRes.do 0", m_server.Log);
			// The reply is the second post, shown under the player's name, Demo.
			Play("tap 2/DetailButton frames 30");
			Assert.True(Shows("SceneRoot/BBSResWindow(Clone)/m_WebText: Sounds good"));
			Assert.True(Shows("SceneRoot/BBSResWindow(Clone)/m_PlayerName: Demo"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ANewThreadWithoutABodyIsRefusedAndStaysToBeWritten()
		{
			City();
			// Only a title is given, with no body, so the server refuses with its bad-text code.
			// The page is kept and the error dialog stays displayed.
			Play("tap PushAllianceButton frames 100 tap TapBBS frames 200 tap TapNewBoard frames 100 text m_Title Plans tap TapSubmit frames 100");
			Assert.Contains("AllianceBbsNewThread.do " + GameServer.Api.ErrAllianceBadText, m_server.Log);
			Assert.Equal("AllianceBBS_New", Application.loadedLevelName);
			Assert.Equal(ErrorDialog.EndStatus.DISPLAY, ErrorDialog.GetLastStatus());
			// After OK, the body is written and the thread goes through, landing on the board's
			// top list with the new title.
			Play("tap OkButton frames 5 tap TapWrite frames 20 type \"Meet at dawn\" frames 5 tap TapSubmit frames 200");
			Assert.Equal("AllianceBBS_TOP", Application.loadedLevelName);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("ThreadRow(Clone)/m_Title: Plans"));
		}
	}
}
