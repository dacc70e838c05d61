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
	}
}
