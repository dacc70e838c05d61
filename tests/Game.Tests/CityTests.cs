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

		// The map, from the footer of the town in its normal mode, once the fields around the town came.
		void ToMap()
		{
			ToNormalCity();
			Player.GamePlayer.Tap("PushMapButton");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Map" && GameObject.Find("Field_12_-8") != null, 200));
			Player.GamePlayer.Frames(5);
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

		[Fact]
		public void AScreensFooterMenuOpensAnotherScreenAndItsCityButtonGoesBackToTheCity()
		{
			OpenFromCity("PushMailButton", "Mail");
			Player.GamePlayer.Tap("PushOtherButton");
			Player.GamePlayer.Frames(10);
			Player.GamePlayer.Tap("Present");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Present", 200));
			Player.GamePlayer.Frames(100);
			Player.GamePlayer.Tap("PushCityButton");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "City", 200));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ATouchedFacilityOpensItsWindowWhereItLevelsUpOrTheServerRefusesWhatTheTownCannotPay()
		{
			ToNormalCity();
			// The warehouse (22, 30): its window with the next level's cost.
			Play("touch 208 336 frames 5");
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("FacilityWindow(Clone)/m_TextArea: Warehouse\n2\n300\n300\n100\n   00:05:00"));
			Play("tap LevelUp frames 30");
			Assert.Contains("CityTileBuild.do 0", m_server.Log);
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("TimeBuildItem(Clone)/Name: Warehouse")), 60));

			// The castle: the first touch gathers its stock, the next opens its window; level 2 costs more iron than the town has.
			Play("touch 480 320 frames 30 touch 480 320 frames 5");
			Assert.Contains("CityTileTouch.do 0", m_server.Log);
			var levelUp = GameObject.Find("LevelUp").GetComponent<UIButton>();
			Assert.Equal(UIButton.CONTROL_STATE.DISABLED, levelUp.controlState);
			Play("tap LevelUp frames 5");
			Assert.DoesNotContain("CityTileBuild.do 10303", m_server.Log);
			// Its handler called anyway: the server refuses, and its message shows.
			Play("tap PushLevelUp frames 30");
			Assert.Contains("CityTileBuild.do 10303", m_server.Log);
			Assert.Contains("ErrorDialog/ErrorDialogWindow/Message: not enough resources", Player.GamePlayer.Dump());
			Play("tap OkButton frames 5");
			Assert.Equal(City.EXEC_MODE.EM_NORMAL, TheCity.Mode);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ANewFacilityChosenFromTheBuildListIsPutOnAFreeSquareAndItsBuildStarts()
		{
			ToNormalCity();
			Play("tap m_BuildButton frames 10");
			Assert.Contains("CityBuild", Engine.LoadedScenes);
			// Only what the town may still build: a second of each resource tile.
			var rows = Player.GamePlayer.Dump().Where(l => l.StartsWith("CityBuild/") && l.Contains("(Clone): "));
			Assert.Equal(new[] { "Lumber camp", "Quarry", "Iron mine" }, rows.Select(l => l.Substring(l.IndexOf(": ") + 2)));

			// The square (32, 32), free in an open area.
			Play("tap \"Lumber camp/\" frames 5 touch 528 400 frames 30");
			Assert.Contains("CityTileBuild.do 0", m_server.Log);
			var placed = TheCity.GetComponent<CityArea>().GetFacility(32, 32);
			Assert.Equal(1000, placed.m_Id);
			Assert.Equal(CityFacility.STATUS.STATUS_LEVEL_UP, placed.m_Status);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("TimeBuildItem(Clone)/Name: Lumber camp"));
			Assert.Equal(City.EXEC_MODE.EM_NORMAL, TheCity.Mode);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void FinishingABuildAtOnceAsksItsCpPriceAndTheServerRefusesForWantOfCp()
		{
			ToNormalCity();
			Play("touch 208 336 frames 10 tap LevelUp frames 30 tap CompBuildButton frames 5");
			// The price AUTH brought.
			Assert.Equal(30, AppGlobal.ItemPrice.build_finish_immediate);
			Assert.Contains("SimUI/m_SimWindow/m_Window/CancelButton: ", Player.GamePlayer.Dump());
			Play("tap OkButton frames 30");
			Assert.Contains("CityBuildImmediate.do 10307", m_server.Log);
			Assert.Contains("ErrorDialog/ErrorDialogWindow/Message: not enough CP", Player.GamePlayer.Dump());
			Play("tap OkButton frames 5");
			Assert.Equal(City.EXEC_MODE.EM_NORMAL, TheCity.Mode);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("TimeBuildItem(Clone)/Name: Warehouse"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ACancelledBuildLeavesTheTimersListAsTheTownReloads()
		{
			ToNormalCity();
			Play("touch 208 336 frames 10 tap LevelUp frames 30");
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("TimeBuildItem(Clone)/Name: Warehouse"));
			Play("tap Warehouse/PushBuildCancelButton frames 5 tap OkButton frames 30");
			Assert.Contains("CityTileBuildCancel.do 0", m_server.Log);
			Assert.Equal(3, m_server.Log.Count(l => l == "Town.do 0"));
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("TimeBuildItem(Clone)"));
			Assert.Equal(CityFacility.STATUS.STATUS_NORMAL, TheCity.GetComponent<CityArea>().GetFacility(22, 30).m_Status);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheSideMenusTabsListTheAccountsBasesAndItsUnitsWork()
		{
			ToNormalCity();
			var shown = Player.GamePlayer.Dump();
			// The fortress being built on the player's land east of the town.
			Assert.Contains(shown, l => l.StartsWith("SimUI/MenuR/BaseListScript/") && l.Contains("(Clone): Wood fort (13,-8) 00:"));
			// Three monsters being made, the unit marching to Rowan's Keep.
			Assert.Contains(shown, l => l.EndsWith("TimeMonsterItem(Clone)/Count: (3)"));
			Assert.Contains(shown, l => l.EndsWith("TimeSortieItem(Clone)/Position: (15,-10)"));
			Assert.Empty(Engine.Exceptions);

			// On the map: the move points list the bookmarks; the minimap switch keeps the choice of the simple map.
			Play("tap PushMapButton");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.Contains("MovePointItem(Clone)/m_SystemFontObject: Rowan's Keep")), 200));
			Assert.Equal(0, ServerComWork.UserPrefs.GetDispSimpleMap());
			Play("tap m_MiniMapSw frames 5");
			Assert.Equal(1, ServerComWork.UserPrefs.GetDispSimpleMap());
			Assert.False(GameObject.Find("WorldControl").transform.Find("Chips").gameObject.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheMapShowsATouchedFieldsStatusFromWhichItIsBookmarkedDispatchedToAndBuiltOn()
		{
			ToMap();
			// Rowan's Keep (15, -10), three fields east and two south of the town at the screen's centre.
			Play("touch 672 192 frames 20");
			Assert.Contains("FieldMapDetail.do 0", m_server.Log);
			var shown = Player.GamePlayer.Dump();
			Assert.Contains(shown, l => l.StartsWith("WorldControl/m_StatusWindow/") && l.Contains("LV.3\nRowan's Keep\n (15,-10) [3.61]"));
			Assert.Contains("SimUI/MenuL/m_TerritoryInfoObject/m_UserName: Rowan", shown);

			// The player's land west of the town: bookmarked under a typed name, then that bookmark deleted in the move points.
			Play("tap StatusCloseButton frames 5 touch 416 320 frames 20 tap BookmarkButton frames 5 type West frames 5 tap BookmarkOkButton frames 30");
			Assert.Contains("FieldBookmarkRegist.do 0", m_server.Log);
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("MovePointItem(Clone)/m_SystemFontObject: West"));
			Play("tap West/DeleteButton frames 5 tap OkButton frames 30");
			Assert.Contains("FieldBookmarkDelete.do 0", m_server.Log);
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.EndsWith("MovePointItem(Clone)/m_SystemFontObject: West"));

			// Its detail: a wood fort built there.
			Play("tap DetailButton");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("SimUI/MenuL/MenuL_FieldMapDetail(Clone)/m_FieldName: Field 11,-8"), 200));
			Play("tap BuildButton frames 10 tap \"Wood fort/\" frames 30");
			Assert.Contains("FortressBuild.do 0", m_server.Log);

			// Back on the map, the units marching to Rowan's Keep.
			Play("tap ReturnButton");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Map" && GameObject.Find("Field_15_-10") != null, 200));
			Play("frames 5 touch 736 192 frames 20 tap DispatchButton");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("DispatchDetail/list_base/Mover/ListItem(Clone)/coordinates_b_text: Rowan's Keep"), 200));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheTradingPostTradesTwoResourcesIntoAThirdAndTakesNoMoreThanTheTownHas()
		{
			ToNormalCity();
			// The trading post (33, 31), its window's trade button.
			Play("touch 560 368 frames 10 tap Action frames 30");
			Assert.Contains("SceneRoot/TradeWindow(Clone)/Trade/m_TextTradeRateValue: 80", Player.GamePlayer.Dump());
			Assert.Equal(City.EXEC_MODE.EM_EXTERNAL_TRANSFER, TheCity.Mode);

			// 300 wood and 200 iron into stone, at 80 %: the window shows what comes, each rounded down at the rate as it reads it.
			Play("tap TapStone text WoodField 300 text IronField 200");
			Assert.Contains("SceneRoot/TradeWindow(Clone)/Trade/StoneField: 398", Player.GamePlayer.Dump());
			Play("tap TapTrade frames 2 tap TapConfirmationWindowOk frames 30");
			Assert.Equal(2, m_server.Log.Count(l => l == "Trade.do 0"));
			Assert.Equal(new[] { 1200, 1600, 600 }, new[] { AppGlobal.wood.ValueNow, AppGlobal.stone.ValueNow, AppGlobal.iron.ValueNow });

			// More wood than the town has: the window takes all it has.
			Play("text WoodField 5000");
			Assert.Contains("SceneRoot/TradeWindow(Clone)/Trade/WoodField: 1,200", Player.GamePlayer.Dump());
			Play("tap TapTrade frames 2 tap TapConfirmationWindowOk frames 30");
			Assert.Equal(new[] { 0, 2560 }, new[] { AppGlobal.wood.ValueNow, AppGlobal.stone.ValueNow });

			// A field left empty gives nothing of it: stone alone goes into wood.
			Play("tap TapWood text StoneField 100 text IronField \"\" tap TapTrade frames 2 tap TapConfirmationWindowOk frames 30");
			Assert.Equal(4, m_server.Log.Count(l => l == "Trade.do 0"));
			Assert.Equal(new[] { 2460, 600 }, new[] { AppGlobal.stone.ValueNow, AppGlobal.iron.ValueNow });
			Play("tap TapClose frames 5");
			Assert.Null(GameObject.Find("TradeWindow(Clone)"));
			Assert.Equal(City.EXEC_MODE.EM_NORMAL, TheCity.Mode);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void LeavingTheAllianceListsTheAreasEntersTheCastlesAndRefusesAnother()
		{
			OpenFromCity("PushAllianceButton", "AllianceTOP");
			int field = AppGlobal.fieldID;
			Play("frames 100 tap TapManagement");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "AllianceManage", 200));
			// The leader leaves only alone: the leave button answers once the other member is banished.
			Play("frames 200 tap m_Leader/m_Button4 frames 30");
			Assert.Null(GameObject.Find("AlcWindow_Estrangement(Clone)"));
			Play("tap m_Leader/m_Button3 frames 30 tap OkButton frames 100 tap m_Leader/m_Button4 frames 30 tap OkButton");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("HomeSelectApplicationScript/m_ScrollList/Mover/CityBuildRow(Clone): Southern Realm"), 200));

			// Another area than the castle's: refused, and back to the alliance's management.
			Play("tap \"Southern Realm/\" frames 30");
			Assert.Contains("AllianceBreakaway.do 10313", m_server.Log);
			Assert.Contains("ErrorDialog/ErrorDialogWindow/Message: your castle does not stand in Southern Realm", Player.GamePlayer.Dump());
			Play("tap OkButton");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "AllianceManage", 200));

			// The castle's area: the town, where it stands, asked by the field the client knows.
			Play("frames 200 tap m_Leader/m_Button4 frames 30 tap OkButton");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "HomeSelect", 200));
			Play("frames 30 tap \"Northern Realm/\"");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "City" && TheCity.TownData != null, 200));
			Assert.Contains("AllianceBreakaway.do 0", m_server.Log);
			Assert.Equal(field, TheCity.TownData.field_id);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ANewPlayersAreaSelectBuildsTheCastleInTheAreaChosen()
		{
			// The seed's settler stands at the area select (start step 3): its castle is not built yet.
			TestSetup.Start("preboot");
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
			PlayerPrefs.SetString(UserPreferences.KEY_KCID, "settler01");
			PlayerPrefs.SetString(UserPreferences.KEY_PASSWORD, "settler-pass");
			PlayerPrefs.SetInt(UserPreferences.KEY_WORLD_ID, 1);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "title", 300));
			Play("tap StartButton_cb");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Contains("HomeSelectApplicationScript/m_ScrollList/Mover/CityBuildRow(Clone): Southern Realm"), 300));
			Play("tap \"Southern Realm/\"");
			// Built there, the next step is the job select (whose scene is not in the repo).
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "JobSelect", 200));
			Assert.Contains("CastleBuildAreaSelect.do 0", m_server.Log);
			var town = m_server.State.Accounts.Single(a => a.Kcid == "settler01").Parts["town"];
			Func<string, int> field = name => (int)town.GetType().GetField(name).GetValue(town);
			// At the area's place (-26, 18), each account's town six squares from the one before.
			Assert.Equal(new[] { 2, -20, 18 }, new[] { field("Area"), field("X"), field("Y") });
			Assert.Empty(Engine.Exceptions);
		}
	}
}
