/*
 * Checks rules that need no server: report line parsing, the arena shop's sort key, unit edit
 * sorting and bookmark name trimming. Only the bookmark test starts the game setup, because
 * BookmarkInput is used as a component added to a GameObject.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Rules the report, arena shop, bookmark and unit edit screens rest on.</summary>
	public class RulesTests
	{
		[Fact]
		public void AReportResultLineIsShownOnlyWhenItsFirstWordIsAKnownSentence()
		{
			var parser = new ReportParseResult.Parser();
			// Blank lines and lines whose first word is not a known sentence both yield null.
			Assert.Null(parser.ParseLine("   ", 0));
			Assert.Null(parser.ParseLine("NO_SUCH_LINE 1 2", 0));
			var gained = parser.ParseLine("DP  120", 0);
			var lost = parser.ParseLine("DP -40", 0);
			Assert.Contains("120", gained.message);
			// A gain and a loss of DP get different col values.
			Assert.NotEqual(gained.col, lost.col);
		}

		[Fact]
		public void TheArenaShopListsWhatCanBeBoughtNowThenWhatCostsTooMuchThenTheSoldOut()
		{
			APS_ListItemN.GoodsInfo Goods(int price, int left) { return new APS_ListItemN.GoodsInfo { numPrice = price, numInventory = left }; }
			var goods = new[] { Goods(50, 0), Goods(500, 3), Goods(100, 1), Goods(20, 2) };
			// Each key comes from CreateSortValue with the item's index and 100. The result puts
			// 100 with 1 left and 20 with 2 left first, in index order, then the 500 item, then
			// the one with none left.
			var order = goods.Select((g, i) => new { g, key = g.CreateSortValue(i, 100) }).OrderBy(x => x.key).Select(x => x.g).ToArray();
			Assert.Equal(new[] { goods[2], goods[3], goods[1], goods[0] }, order);
		}

		[Fact]
		public void UnitEditSortsByTheChosenKeyInItsOrderThenLargerMonstersFirst()
		{
			Unit_SIM_Monster Card(int id, int rarity, int size) { return new Unit_SIM_Monster { m_Monster = new SIM_Monster(), m_Database = new MonsterDataBase.Monster { id = id, rarity = rarity, size = size } }; }
			var a = Card(5, 3, 1); var b = Card(2, 5, 1); var c = Card(9, 3, 2);
			UnitEditCommonDefine.SortInfo By(UnitEditCommonDefine.SortOrder order) { return new UnitEditCommonDefine.SortInfo(UnitEditCommonDefine.SortKey.Rarity, order); }
			var cards = new[] { a, b, c }.ToList();
			// With Lower, rarity 5 (b) comes first; the tie at rarity 3 goes to the larger size, c
			// (2) before a (1).
			cards.Sort(new UnitEditSort(new[] { By(UnitEditCommonDefine.SortOrder.Lower) }).Compare);
			Assert.Equal(new[] { b, c, a }, cards);
			// With Upper the rarity order flips to c, a, b, but the tie still puts the larger c
			// ahead of a.
			cards.Sort(new UnitEditSort(new[] { By(UnitEditCommonDefine.SortOrder.Upper) }).Compare);
			Assert.Equal(new[] { c, a, b }, cards);
		}

		/// <summary>
		/// Subclass that exposes ProcessText to the test.
		/// </summary>
		class BookmarkProbe : BookmarkInput { public string Cut(string text) { return ProcessText(text); } }

		[Fact]
		public void ABookmarkNameKeepsItsFirstLineAndThirtyColumnsAWideCharacterTakingTwo()
		{
			TestSetup.Start("bootstrap");
			var probe = new GameObject("Bookmark").AddComponent<BookmarkProbe>();
			// Text after a newline is dropped; 40 narrow characters cut to 30, and 20 wide ones
			// cut to 15 because each counts as two columns.
			Assert.Equal("North gate", probe.Cut("North gate\nsecond line"));
			Assert.Equal(new string('a', 30), probe.Cut(new string('a', 40)));
			Assert.Equal(new string('城', 15), probe.Cut(new string('城', 20)));
		}
	}
}
