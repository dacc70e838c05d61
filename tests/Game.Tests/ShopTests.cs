using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop's packs, their windows, the paid currency's flow and the collection, through the server stand-in.</summary>
	public class ShopTests : ThroughServer
	{
		// From the city to the shop, its notice closed and the pack list at rest.
		void OpenShop()
		{
			OpenFromCity("PushOtherButton", "City");
			Play("frames 5 tap Shop");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Shop", 100));
			Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<InfoWindowScript>() != null, 200));
			Play("tap OkButton frames 30");
		}

		static bool Shows(string line) { return Player.GamePlayer.Dump().Contains(line); }

		static int Own() { return int.Parse(Player.GamePlayer.Dump().Single(l => l.StartsWith("ShopPackAppScript/OwnMonster: ")).Split(' ')[1]); }

		static int Cards() { return Player.GamePlayer.Dump().Count(l => l.Contains("/m_ListScript/m_PrefabCard(Clone)/")); }

		[Fact]
		public void ThePackTheListIsDraggedToIsChosenWithItsDrawButtons()
		{
			OpenShop();
			Play("drag 2/ 1/ frames 30");
			Assert.True(Shows("ShopPackAppScript/m_PackName: Box Pack"));
			Assert.True(Shows("ShopPackAppScript/PackBuyButtons/BuyButton1/m_NameText: 20 Crystals"));
			Assert.False(Shows("ShopPackAppScript/PackBuyButtons/BuyButton2/m_NameText: 10 Crystals x10"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TenDrawsShowTheirCardsPageByPageAndASecondWithTooFewCrystalsIsRefused()
		{
			OpenShop();
			int own = Own();
			Play("tap BuyButton2 frames 30 tap OkButton frames 300");
			Assert.True(Shows("SceneRoot/ShopPackMultipleCardWindow(Clone)/m_TextCards: " + (own + 10) + "/50"));
			Assert.True(Shows("SceneRoot/ShopPackMultipleCardWindow(Clone)/m_TextCrystal: 20"));
			// Five cards a page, two pages.
			Assert.Equal(5, Cards());
			Play("tap PageRight frames 2");
			Assert.Equal(5, Cards());

			// 20 crystals left: the button stays usable (one draw's price), but ten draws cost 100.
			Play("tap OKButton frames 60 tap BuyButton2 frames 30 tap OkButton frames 100");
			Assert.True(Shows("ErrorDialog/ErrorDialogWindow/Message: not enough crystals"));
			Assert.Equal("GachaExec.do 10002", m_server.Log.Last(l => l.StartsWith("GachaExec.do")));
			Assert.Equal(own + 10, Own());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ThePacksLineupHistoryAndRateOpenInTheirWindows()
		{
			OpenShop();
			// The lineup: its cards, and a card's window that pages to the next card.
			Play("tap LineupButton frames 30");
			Assert.Contains("GachaList.do 0", m_server.Log);
			Assert.True(Shows("SceneRoot/ShopPackLineupWindow(Clone)/m_TextPackName: Standard Pack"));
			Assert.Equal(3, Object.FindObjectsOfType<ShopPackLineupCardScript>().Length);
			Play("tap Tap frames 5");
			Assert.True(Shows("SceneRoot/m_PrefabCardWindow(Clone)/m_PrefabMonsterWindow(Clone)/m_AttackValueText: 12"));
			Play("tap NextButton frames 5");
			Assert.True(Shows("SceneRoot/m_PrefabCardWindow(Clone)/m_PrefabMonsterWindow(Clone)/m_AttackValueText: 9"));
			Play("tap TapClose frames 5 tap TapClose frames 5");

			// A draw, then the history lists it.
			Play("tap BuyButton1 frames 30 tap OkButton frames 300 tap OKButton frames 60 tap PackHistoryButton frames 30");
			Assert.Contains("PackHistory.do 0", m_server.Log);
			Assert.True(Shows("ShopPackHistoryWindow(Clone)/ScrollList/Mover/PrefabHistoryItem(Clone)/m_PackName: Standard Pack"));
			Play("tap CloseButton frames 5");

			// The rate page of the chosen pack, in a web view.
			Play("tap DropRateButton frames 5");
			Assert.Contains(Object.FindObjectsOfType<ShopPackRateView>(), v => v.m_url.EndsWith("/web/GachaRateView.do?gacha_id=1"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ABoxPackIsDrawnFromUntilItsWindowClosesAndADrawnCardCanBeDeleted()
		{
			OpenShop();
			int own = Own();
			Play("drag 2/ 1/ frames 30 tap BuyButton1 frames 30");
			Assert.True(Shows("SceneRoot/ShopBoxGachaWindow(Clone)/Box/m_TextRemain: 6/6"));
			Play("tap BuyButton1 frames 10 tap OkButton frames 300 tap OKButton frames 60");
			Assert.True(Shows("SceneRoot/ShopBoxGachaWindow(Clone)/Box/m_TextRemain: 5/6"));
			Assert.Equal(new[] { "GachaBoxList.do 0", "GachaExec.do 0", "GachaBoxList.do 0" }, m_server.Log.Where(l => l.StartsWith("Gacha")).Skip(1));
			Play("tap CloseButton frames 60");
			Assert.Equal(own + 1, Own());

			// A standard draw's card deleted from the box (confirmed) gives its place back.
			Play("drag 1/ 2/ frames 30 tap BuyButton1 frames 30 tap OkButton frames 300 tap SellButton frames 30 tap OkButton frames 60");
			Assert.Contains("MonsterDelete.do 0", m_server.Log);
			Assert.Equal(own + 1, Own());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void HighLowInterceptorAndSelectionPacksDrawAsTheirKindsDo()
		{
			OpenShop();
			int own = Own();
			// High-low: the guess goes with the draw, and its result comes back with the cards.
			Play("drag 4/ 1/ frames 30 tap BuyButton1 frames 30 tap TapHigh frames 5 tap OkButton frames 300");
			Assert.True(Shows("SceneRoot/ShopPackMultipleCardWindow(Clone)/m_TextPackName: High-Low Pack"));
			Play("tap OKButton frames 60");

			// Interceptor: the card drawn strikes the boss. (A row dragged onto the chosen one is chosen.)
			Play("drag 5/ 4/ frames 30 tap BuyButton1 frames 30 tap OkButton frames 300");
			Assert.True(Shows("SceneRoot/ShopPackInterceptorWindow(Clone)/m_TextHPMAX: 30"));
			Assert.Contains(new[] { "18", "21", "15" }, hp => Shows("SceneRoot/ShopPackInterceptorWindow(Clone)/m_TextHP: " + hp));
			Play("tap OKButton frames 60");

			// Selection: one card held, the others drawn again, the held one taken.
			Play("drag 3/ 5/ frames 30 tap BuyButton1 frames 30 tap OkButton frames 300");
			Assert.Equal(5, Object.FindObjectsOfType<SelectionPackCardScript>().Length);
			Play("tap \"SelectionPackCard(Clone)/CheckBtn\" frames 2 tap RetryButton frames 5 tap OkButton frames 300 tap OKButton frames 5 tap OkButton frames 100");
			Assert.Equal(new[] { "GachaSelectionExec.do 0", "GachaSelectionExec.do 0", "GachaSelectionReceive.do 0" }, m_server.Log.Where(l => l.StartsWith("GachaSelection")));
			Assert.Equal(own + 3, Own());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ACpDrawGoesThroughTheCpWindowsAndTheStoreAnswersUnpaid()
		{
			OpenShop();
			Play("tap BuyButton3 frames 30");
			Assert.True(Shows("SceneRoot/CPLackingWindow(Clone)/m_CPNumber: 0"));
			Play("tap OkButton frames 10");
			Assert.True(Shows("SceneRoot/CPPurchaseWindow(Clone)/m_TextCP: 0"));
			Play("tap PurchaseButton frames 10");
			Assert.False(Shows("SceneRoot/CPPurchaseWindow(Clone)/m_TextCP: 0"));
			Assert.DoesNotContain(m_server.Log, l => l.StartsWith("GachaExec.do"));
			Assert.True(Shows("ShopApplicationScript/m_PurchaseCPScript/m_TextCP: 0"));

			// Only a test makes the store answer paid: the flow ends bought, the server grants nothing, so CP still lacks.
			try
			{
				IAPStore.AnswerPaid(true);
				Play("tap BuyButton3 frames 30 tap OkButton frames 10 tap PurchaseButton frames 10");
				Assert.True(Shows("SceneRoot/CPLackingWindow(Clone)/m_CPNumber: 0"));
			}
			finally { IAPStore.AnswerPaid(false); }
			Assert.DoesNotContain(m_server.Log, l => l.StartsWith("GachaExec.do"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheProfilesCpCheckOpensWithTheAccountsCp()
		{
			OpenFromCity("PushProfileButton", "ProfileTop");
			Play("frames 200 tap TapCPCheck frames 5");
			Assert.NotNull(Object.FindObjectOfType<CPCheckingWindowScript>());
			// Bought and free CP, both none: paid currency is never granted here.
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("CPCheckingWindow(Clone)/m_CPBuyNumber: 0"));
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("CPCheckingWindow(Clone)/m_CPFreeNumber: 0"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheCollectionShowsItsCardsAPageAtATimeAndACardsWindow()
		{
			OpenShop();
			Play("tap CollectionButton");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ShopCollection", 100));
			Play("frames 100");
			Assert.Contains("PackCollection.do 0", m_server.Log);
			Assert.True(Shows("ShopCollectionApplicationScript/m_CardApp/m_TextPage: 1/1"));
			Assert.Equal(3, Object.FindObjectOfType<ShopCollectionCardAppScript>().GetComponentsInChildren<ShopPackLineupCardScript>().Length);
			Play("tap Tap frames 5");
			Assert.True(Shows("SceneRoot/m_PrefabCardWindow(Clone)/m_PrefabMonsterWindow(Clone)/m_AttackValueText: 12"));
			Play("tap NextButton frames 5");
			Assert.True(Shows("SceneRoot/m_PrefabCardWindow(Clone)/m_PrefabMonsterWindow(Clone)/m_AttackValueText: 9"));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
