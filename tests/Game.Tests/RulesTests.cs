using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Rules the report, arena shop and bookmark screens rest on.</summary>
	public class RulesTests
	{
		[Fact]
		public void AReportResultLineIsShownOnlyWhenItsFirstWordIsAKnownSentence()
		{
			var parser = new ReportParseResult.Parser();
			Assert.Null(parser.ParseLine("   ", 0));
			Assert.Null(parser.ParseLine("NO_SUCH_LINE 1 2", 0));
			var gained = parser.ParseLine("DP  120", 0);
			var lost = parser.ParseLine("DP -40", 0);
			Assert.Contains("120", gained.message);
			Assert.NotEqual(gained.col, lost.col);
		}

		[Fact]
		public void TheArenaShopListsWhatCanBeBoughtNowThenWhatCostsTooMuchThenTheSoldOut()
		{
			APS_ListItemN.GoodsInfo Goods(int price, int left) { return new APS_ListItemN.GoodsInfo { numPrice = price, numInventory = left }; }
			var goods = new[] { Goods(50, 0), Goods(500, 3), Goods(100, 1), Goods(20, 2) };
			var order = goods.Select((g, i) => new { g, key = g.CreateSortValue(i, 100) }).OrderBy(x => x.key).Select(x => x.g).ToArray();
			Assert.Equal(new[] { goods[2], goods[3], goods[1], goods[0] }, order);
		}

		class BookmarkProbe : BookmarkInput { public string Cut(string text) { return ProcessText(text); } }

		[Fact]
		public void ABookmarkNameKeepsItsFirstLineAndThirtyColumnsAWideCharacterTakingTwo()
		{
			TestSetup.Start("bootstrap");
			var probe = new GameObject("Bookmark").AddComponent<BookmarkProbe>();
			Assert.Equal("North gate", probe.Cut("North gate\nsecond line"));
			Assert.Equal(new string('a', 30), probe.Cut(new string('a', 40)));
			Assert.Equal(new string('城', 15), probe.Cut(new string('城', 20)));
		}
	}
}
