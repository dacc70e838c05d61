using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The report list, the replay viewer, the alliance's management and boards, and the profile, through the server stand-in.</summary>
	public class ReportAllianceTests : ThroughServer
	{
		const string Duel = "tap OkButton frames 1 tap PushOtherButton frames 5 tap ArenaTop frames 200 tap TapList frames 200 tap OkButton frames 10 "
			+ "tap DuelButton frames 30 tap OkButton frames 600";

		static bool Shows(string line) { return Player.GamePlayer.Dump().Contains(line); }

		// The city with its notice shown, as the README's steps find it.
		void City()
		{
			GoToCity();
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<PoleGenericWindowScript>() != null, 100));
		}

		[Fact]
		public void TheReportListShowsTheArenasReportsWhoseBattleAndReplayOpenFromARow()
		{
			City();
			Play(Duel + " tap TapReportList frames 200");
			Assert.Equal("Report", Application.loadedLevelName);
			Assert.Contains("ArenaReportList.do 0", m_server.Log);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_PrefabBody(Clone)/m_OtherName: Corvin"));
			Assert.True(Shows("ReportApplicationScript/m_PageNumber: 1/1"));

			Play("tap 1/TapReport frames 200");
			Assert.Equal("ReportBattle", Application.loadedLevelName);
			Assert.True(Shows("ReportBattleApplicationScript/m_DefenseNameText: Corvin(Red Dawn)"));
			Play("tap TapBattleScene frames 600");
			Assert.Equal("AnimationLog", Application.loadedLevelName);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("Text: Demo vs Corvin: Demo wins"));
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
			Play("tap TapErrorDialog tap Open type Nobody tap TapSearch frames 100");
			Assert.Null(UnityEngine.Object.FindObjectOfType<ReportSearchWindowScript>());
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.EndsWith("m_OtherName: Corvin"));
			Play("tap TapSearch frames 5 tap Open type Corv tap TapSearch frames 100");
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_PrefabBody(Clone)/m_OtherName: Corvin"));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
