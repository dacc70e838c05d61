using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Unit edit's jobs from the city's footer (the cards' windows, auto-set, the menu bar, forming, compose and awaken) and the status screens.</summary>
	public class UnitEditStatusTests : ThroughServer
	{
		// The units with their cards, from the city's footer.
		void OpenUnitEdit()
		{
			OpenFromCity("PushUnitButton", "UnitEdit");
			Assert.True(Engine.RunUntil(() => Shows("Unit 0/Position 1/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 12"), 200));
			// The columns take the units they show at their first frames.
			Player.GamePlayer.Frames(5);
		}

		static bool Shows(string end) { return Player.GamePlayer.Dump().Any(l => l.EndsWith(end)); }

		[Fact]
		public void TappingACardOpensItsWindowAndTheCloseButtonClosesIt()
		{
			OpenUnitEdit();
			Play("tap \"m_UnitRootLTransform/Unit 0/Position 0/MonsterCard(Clone)\" frames 30");
			// The window's shared font draws the monster's name, then its skills'.
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("m_SystemFontServer/m_SharedSystemFont3Prefab(Clone): Goblin\nStrike"));
			Assert.True(Shows("m_MonsterCardWindowPrefab(Clone)/m_AttackValueText: 12"));
			Assert.True(Shows("m_MonsterCardWindowPrefab(Clone)/m_RaceValueText: Demihuman"));
			Play("tap CloseButton frames 5 tap \"m_UnitRootLTransform/Unit 0/Commander/CommanderCard(Clone)\" frames 30");
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_MonsterCardWindowPrefab"));
			Assert.True(Shows("CardSprite/m_CommanderName: Arlen"));
			Assert.True(Shows("m_CommanderCardWindowPrefab(Clone)/m_CommanderNumText: 1/1"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AutoSetAfterTheConfirmationPutsTheFreeMonsterBackInTheUnit()
		{
			OpenUnitEdit();
			// 101, the card file's last, taken out of the unit: the unit keeps 102 (12).
			Play("drag 1/MonsterCard(Clone) m_CardsFileMonsterList");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.Contains("m_SharedSystemFont2Prefab(Clone): 1\n12 (22/200)")), 200));
			Play("tap \"m_InfoRootLTransform/InfoPlate/AutoSetButton\" frames 30");
			Assert.DoesNotContain("MonsterUnitAutoSet.do 0", m_server.Log);
			Play("tap OkButton");
			Assert.True(Engine.RunUntil(() => Shows("m_UnitRootLTransform/Unit 0/Position 0/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 10"), 200));
			Assert.Contains("MonsterUnitAutoSet.do 0", m_server.Log);
			// The unit's head count: 12 and 10 again.
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("m_SharedSystemFont2Prefab(Clone): 1\n22 (22/200)"));
			Assert.Empty(Engine.Exceptions);
		}

		// The monsters' head counts in the card file, in its order.
		static string[] CardsFile()
		{
			return Player.GamePlayer.Dump().Where(l => l.Contains("m_CardsFileMonsterList/") && l.Contains("m_StatusSpriteText: ")).Select(l => l.Substring(l.LastIndexOf(' ') + 1)).ToArray();
		}

		[Fact]
		public void TheMenuBarsSortLayoutAndCompositionOpenTheirSelectorsOverTheCardFile()
		{
			OpenUnitEdit();
			// Rarer first: 102 (rarity 1), then 101.
			Assert.Equal(new[] { "12", "10" }, CardsFile());
			Play("tap TapSort frames 5");
			Assert.True(Shows("m_SortSelectorPrefab(Clone)/SortKey2: "));
			Play("tap OkButton frames 5 tap TapLayout frames 5");
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_SortSelectorPrefab"));
			Assert.Equal(new[] { "12", "10" }, CardsFile());
			Assert.True(Shows("m_TownSelectorPrefab(Clone)/m_SharedSystemFont2Prefab(Clone): Demo Town"));
			Play("tap TapButtonTown0 frames 5 tap TapComposition frames 5");
			Assert.True(Shows("m_SkillLayoutSelectorPrefab(Clone)/GenericWindow(Clone)/CloseButton: "));
			// The skill-up layout is not in the repo: the units and the card file go, and the menu bar comes back to them.
			Play("tap TapButtonLayoutSU frames 5");
			Assert.Empty(CardsFile());
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_UnitLayoutPrefab"));
			Play("tap TapReturnSkill frames 5");
			Assert.Equal(new[] { "12", "10" }, CardsFile());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AnotherSortKeyScrolledToInTheKeySelectorReordersTheCardFile()
		{
			// The card order is kept for the next screen: it is put back after the test.
			var field = typeof(UnitEditApplicationScript).GetField("s_SortInfoArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			var saved = ((UnitEditCommonDefine.SortInfo[])field.GetValue(null)).Select(s => new UnitEditCommonDefine.SortInfo(s.Key, s.Order)).ToArray();
			try
			{
				OpenUnitEdit();
				Assert.Equal(new[] { "12", "10" }, CardsFile());
				// The first key's list rests on its key (rarity, the second row): the fifth (attack) is brought there, larger first.
				Play("tap TapSort frames 5 tap TapEditSort1 frames 5 drag 5/ 2/ frames 30 tap OkButton frames 5 tap OkButton frames 10");
				// 101 (attack 12, head count 10) before 102 (attack 9).
				Assert.Equal(new[] { "10", "12" }, CardsFile());
				Assert.Empty(Engine.Exceptions);
			}
			finally { field.SetValue(null, saved); }
		}

		[Fact]
		public void TheLevelUpMarkOpensTheStatusPointWindowWhosePointsAreSharedOutAndAllGivenBack()
		{
			OpenUnitEdit();
			// The mark of a card whose monster has status points left (the seed's three); the agility row is the last with a plus.
			const string mark = "tap \"Unit 0/Position 0/MonsterCard(Clone)/UnitEditCardLevelUp\" frames 10 ";
			const string plus = "tap \"UnitEditStatusPointButtonPrefab(Clone)/PlusButton\" ";
			Play(mark);
			Assert.True(Shows("m_StatusPointWindowPrefab(Clone)/m_StatusPointText: 3"));
			// Nothing shared out yet: the window's OK takes no tap. A plus with no point left does nothing.
			Play("tap StatusUpButton frames 5 " + plus + plus + plus + plus + "frames 2");
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("UnitEditOkCancelWindow"));
			Assert.True(Shows("m_StatusPointWindowPrefab(Clone)/m_StatusPointText: 0"));
			Play("tap \"UnitEditStatusPointButtonPrefab(Clone)/MinusButton\" tap StatusUpButton frames 5 tap OkButton");
			Assert.True(Engine.RunUntil(() => m_server.Log.Contains("MonsterStatusUp.do 0"), 200));
			Play("frames 10 " + mark);
			Assert.True(Shows("m_StatusPointWindowPrefab(Clone)/m_StatusPointText: 1"));
			Assert.True(Shows("UnitEditStatusPointButtonPrefab(Clone)/m_StatusValueText: 2"));
			// Every point given back (the seed's reset costs no CP).
			Play("tap AllResetButton frames 5 tap OkButton");
			Assert.True(Engine.RunUntil(() => Shows("m_StatusPointWindowPrefab(Clone)/m_StatusPointText: 3"), 200));
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.EndsWith("m_StatusValueText: 2"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ACardDraggedFromTheCardFileIntoAUnitJoinsItAndDraggedBackOntoTheFileLeavesIt()
		{
			OpenUnitEdit();
			// A unit's card let go where nothing takes it (on the card file) goes back, and the screen takes input again.
			Play("drag \"Unit 0/Position 1/MonsterCard(Clone)\" m_CardsFileMonsterList frames 30");
			Assert.False(UIManager.instance.blockInput);
			Assert.Null(GameObject.Find("MonsterCard(Clone)(Clone)"));
			Assert.True(Shows("Unit 0/Position 1/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 12"));
			// The card file's last card is 101, of the first unit (the left column, "Unit 0"); the right column shows the second ("Unit 1").
			Play("drag 1/MonsterCard(Clone) \"m_UnitRootRTransform/Unit 1/Position 1\"");
			Assert.True(Engine.RunUntil(() => Shows("m_UnitRootRTransform/Unit 1/Position 1/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 10"), 200));
			Assert.Contains("MonsterUnitSet.do 0", m_server.Log);
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_UnitRootLTransform/Unit 0/Position 0/MonsterCard(Clone)"));
			// Each unit's head count, the left's then the right's.
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("m_SharedSystemFont2Prefab(Clone): 1\n12 (22/200)\n2\n10 (22/200)"));
			Play("drag 1/MonsterCard(Clone) m_CardsFileMonsterList");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.Contains("m_SharedSystemFont2Prefab(Clone): 1\n12 (22/200)\n2\n0 (22/200)")), 200));
			Assert.Contains("MonsterUnitClear.do 0", m_server.Log);
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_UnitRootRTransform/Unit 1/Position 1/MonsterCard(Clone)"));
			Assert.Empty(Engine.Exceptions);
		}
		[Fact]
		public void ACommanderDroppedOnTheAwakeningIsAwakenedThroughTheComposeEffectTillTheDpRunsOut()
		{
			OpenUnitEdit();
			// The synthesis, its skill up layout, and that layout's tab of the commanders: their awakening (CommanderAwakeList.do).
			Play("tap TapComposition frames 5 tap TapButtonLayoutSU frames 5 tap TapTabCommander");
			Assert.True(Engine.RunUntil(() => Shows("UnitEditLayoutCommanderAwake(Clone)/textListPage: 1/1"), 200));
			Play("frames 30 drag \"transListCommander/UnitEditScrollListShortPrefab(Clone)/Mover/List Item Container/CommanderCard(Clone)\" spriteDropTarget frames 30");
			// The commander's one C awake item.
			Assert.True(Shows("UnitEditLayoutCommanderAwake(Clone)/NumC: 1"));
			Play("tap TapButtonDp frames 10 tap TapAwakeExecute");
			Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("compose"), 200));
			Assert.True(Engine.RunUntil(() => Shows("UnitEditLayoutCommanderAwake(Clone)/NumC: 0"), 400));
			Play("frames 100 tap \"spriteDropTarget/CommanderCard(Clone)\" frames 20");
			Assert.True(Shows("m_CommanderCardWindowPrefab(Clone)/m_Awake: 1"));
			// 300 DP pays for three awakenings of 100; the fourth is refused.
			Play("tap CloseButton frames 5");
			for (int i = 0; i < 3; i++)
				Play("tap TapButtonDp frames 10 tap TapAwakeExecute frames 250");
			Assert.Contains("CommanderAwakeExec.do 10019", m_server.Log);
			Assert.True(Shows("ErrorDialog/ErrorDialogWindow/Message: not enough DP"));
			Assert.Empty(Engine.Exceptions);
		}
		// A synthesis layout, with its base: 102 (Stone Golem, Guard), the list's last card; 101 (Goblin, Strike), taken out of
		// its unit, can be a material.
		void OpenSynthesis(string layout)
		{
			OpenUnitEdit();
			Play("drag 1/MonsterCard(Clone) m_CardsFileMonsterList");
			Assert.True(Engine.RunUntil(() => m_server.Log.Contains("MonsterUnitClear.do 0"), 200));
			Play("frames 30 tap TapComposition frames 5 tap " + layout + " frames 10 drag 1/MonsterCard(Clone) spriteDropTarget");
			Assert.True(Engine.RunUntil(() => Shows("spriteDropTarget/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 1"), 200));
			Player.GamePlayer.Frames(10);
		}

		[Fact]
		public void ASkillOfTheBaseIsRaisedWithTheMaterialPutBesideItThroughTheEffect()
		{
			OpenSynthesis("TapButtonLayoutSU");
			// Without a material the DP button asks nothing.
			Play("tap TapButtonDp frames 5");
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_SkillSelectorPrefab"));
			Play("drag 1/MonsterCard(Clone) spriteDropTarget frames 30");
			Assert.True(Shows("AddCard0/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 1"));
			// The base's first skill, for DP: 100 experience, a level.
			Play("tap TapButtonDp frames 5 tap TapButtonSkill1Name frames 5 tap OkButton");
			Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("compose"), 200));
			Assert.True(Engine.RunUntil(() => Shows("spriteDropTarget/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 2"), 400));
			Assert.True(Shows("UnitEditOkWindow/GenericWindow(Clone)/OkButton: "));
			// The material is used up: on its place no more, nor in the list.
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_StatusSpriteText") && (l.Contains("AddCard0/") || l.Contains("transListMonster/")));
			Assert.Contains("SkillUpExec.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheBaseLearnsTheMaterialsSkillForDpButNotForCp()
		{
			OpenSynthesis("TapButtonLayoutSL");
			Play("drag 1/MonsterCard(Clone) spriteDropTarget frames 30 tap TapButtonCp frames 5 tap OkButton");
			Assert.True(Engine.RunUntil(() => Shows("ErrorDialog/ErrorDialogWindow/Message: not enough CP"), 200));
			Play("tap OkButton frames 5 tap TapButtonDp frames 5 tap OkButton");
			// Guard and Strike, each at level 1.
			Assert.True(Engine.RunUntil(() => Shows("spriteDropTarget/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 1 1"), 400));
			Assert.True(Shows("UnitEditOkWindow/GenericWindow(Clone)/OkButton: "));
			Assert.Contains("SkillLearnExec.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}

		// A status screen from the city, as StatusTop (not in the repo) would open it; its equipment listed.
		void OpenStatus(string scene)
		{
			ToNormalCity();
			Play("scene " + scene);
			Assert.True(Engine.RunUntil(() => Shows("Application/m_GoldText: 100"), 200));
			// The screen fades in (its input locked meanwhile).
			Player.GamePlayer.Frames(30);
		}

		// The rows of the equipment list (each shows its level).
		static int Rows() { return Player.GamePlayer.Dump().Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, "m_ItemScrollList/Mover/[^/]+/m_LvText: ")); }

		[Fact]
		public void TheItemSellScreenListsTheItemsShowsOnesDetailAndSellsTheCheckedOnes()
		{
			OpenStatus("StatusItemSell");
			Assert.Equal(3, Rows());
			Play("tap 3/NameButton frames 5");
			// The third item is at level 2.
			Assert.True(Shows("m_DetailScrollList/Mover/m_DetailPrefab(Clone)/m_ExpText: 0/200"));
			// Nothing checked, nothing sold.
			Play("tap TapSell frames 5");
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("m_SellWindowPrefab"));
			Play("tap 2/CheckButton tap 3/CheckButton tap TapSell frames 5 tap TapOK");
			Assert.True(Engine.RunUntil(() => Shows("Application/m_GoldText: 145"), 200));
			Assert.Equal(1, Rows());
			Play("tap 1/CheckButton tap TapSell frames 5 tap TapOK");
			Assert.True(Engine.RunUntil(() => Shows("Application/m_GoldText: 155"), 200));
			Assert.Equal(0, Rows());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AnItemDroppedOnTheSlotIsStrengthenedWithTheCheckedMaterialAndTheResultWindowShowsIt()
		{
			OpenStatus("StatusEquipStrength");
			Play("drag 1/DragButton PowerupList frames 5");
			Assert.True(Shows("Application/m_PowerupItem/m_ExpText: [#000000FF]0/100"));
			// Without a material the server refuses.
			Play("tap TapStrength frames 5 tap TapOK");
			Assert.True(Engine.RunUntil(() => Shows("ErrorDialog/ErrorDialogWindow/Message: no material"), 200));
			Play("tap OkButton frames 5 drag 1/DragButton PowerupList frames 5 tap 2/CheckButton tap TapStrength frames 5 tap TapOK");
			Assert.True(Engine.RunUntil(() => Shows("Application/m_GoldText: 90"), 200));
			Assert.Equal(2, Rows());
			Assert.True(Shows("m_ResultWindowPrefab(Clone)/m_AfterText:  [#FF3F3FFF]2[#FFFFFFFF]     [#FFFFFFFF]0[#FFFFFFFF]/[#FF3F3FFF]200[#FFFFFFFF]"));
			Assert.Contains("ActplayItemCombineMenu.do 0", m_server.Log);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
