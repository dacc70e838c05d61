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
		public void AutoSetAfterTheConfirmationFillsTheUnitsEmptyPlacesWithTheFreeMonster()
		{
			OpenUnitEdit();
			Play("tap \"m_InfoRootLTransform/InfoPlate/AutoSetButton\" frames 30");
			Assert.DoesNotContain("MonsterUnitAutoSet.do 0", m_server.Log);
			Play("tap OkButton");
			Assert.True(Engine.RunUntil(() => Shows("m_UnitRootLTransform/Unit 0/Position 2/MonsterCard(Clone)/m_MonsterCardSpritePrefab(Clone)/m_StatusSpriteText: 8"), 200));
			Assert.Contains("MonsterUnitAutoSet.do 0", m_server.Log);
			// The unit's head count: 10 and 12, and now 8.
			Assert.Contains(Player.GamePlayer.Dump(), l => l.Contains("m_SharedSystemFont2Prefab(Clone): 1\n30 (22/200)"));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
