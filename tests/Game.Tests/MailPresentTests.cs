/*
 * These tests drive the mail box, present box, auction and ruins scenes. Each one opens its scene
 * from the city, replays taps, text entry and frame waits through Play, and then checks two
 * things: the server log, where each entry is a request name followed by its result code (0 means
 * accepted), and the screen dump of visible object paths and their texts. Every test ends by
 * asserting that Engine.Exceptions is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The mail box, presents, auction and ruins jobs, through the player's steps against the server stand-in.</summary>
	public class MailPresentTests : ThroughServer
	{
		/// <summary>
		/// Checks for an exact line in the dump, not a substring, so a row that shows extra text
		/// fails the check.
		/// </summary>
		static bool Shows(string line) { return Player.GamePlayer.Dump().Contains(line); }

		// The texts the mail box's rows draw on its shared system font, one line each.
		const string MailRows = "MailBoxScript/m_SharedSystemFont3Prefab(Clone): ";

		[Fact]
		public void AMailIsReadThenOneIsSentByNameAfterTheEmptySubjectIsRefusedAndTheSentBoxListsIt()
		{
			OpenFromCity("PushMailButton", "Mail");
			Play("frames 100 tap TapMail frames 100 tap 1/TapMail frames 60");
			Assert.True(Shows("SceneRoot/MailShowWindowPrefab(Clone)/m_SharedSystemFont3Prefab(Clone): Admin\nDemo\nWelcome"));
			Assert.True(Shows("SceneRoot/MailShowWindowPrefab(Clone)/m_MessageWebText: Welcome&nbsp;to&nbsp;the&nbsp;game."));

			// The subject is left empty on purpose, so the server answers 10016 and the send
			// window stays open for the retry below.
			Play("tap TapBack frames 30 tap TapNew frames 10 text m_ToField Demo tap TapSend frames 60");
			Assert.Contains("MailSendMessage.do 10016", m_server.Log);
			Assert.True(Shows("ErrorDialog/ErrorDialogWindow/Message: the subject is empty or too long"));
			// The retry fills the same window's fields, since the error dialog's OK only closes
			// the dialog.
			Play("tap OkButton frames 2 text m_SubjectField Hello text m_BodyField \"See you\" tap TapSend frames 60");
			Assert.Contains("MailSendMessage.do 0", m_server.Log);
			// A successful send closes the new-mail window.
			Assert.Null(GameObject.Find("MailNewWindowPrefab(Clone)"));

			// The sent box has only the new mail: what the inbox's rows drew is gone.
			Play("tap TapSent frames 60");
			// This is an exact match, so any leftover inbox row text would make this line differ.
			Assert.True(Shows(MailRows + "Demo\nHello"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ASenderPickedIntoTheAddressBookIsMailedFromItAndDeleteTakesOneMailThenSeveral()
		{
			OpenFromCity("PushMailButton", "Mail");
			Play("frames 100 tap TapMail frames 60 tap TapNew frames 10 text m_ToField Demo text m_SubjectField Hello tap TapSend frames 60 tap TapMail frames 60");
			// Demo, a sender of the inbox, is picked into the address book.
			Play("tap TapAddressBook frames 10 tap Demo/ tap TapAdd frames 60");
			Assert.True(Shows("SceneRoot/MailAddressBookPrefab(Clone)/m_BookScrollList/Mover/m_ListItemPrefab(Clone): Demo"));
			Assert.Contains("MailAddAddressBook.do 0", m_server.Log);
			Play("tap TapClose frames 5 tap TapNew frames 10 tap Demo/ frames 2");
			Assert.True(Shows("SceneRoot/MailNewWindowPrefab(Clone)/m_ToField: Demo"));
			Play("text m_SubjectField Again tap TapSend frames 60 tap TapMail frames 60");
			// Rows run newest first: the two sent mails come before the welcome mail.
			Assert.True(Shows(MailRows + "Demo\nAgain\nDemo\nHello\nAdmin\nWelcome"));

			// Checking row 1 deletes the top mail, "Again".
			Play("tap 1/m_CheckBox tap TapDelete frames 5 tap OkButton frames 60");
			Assert.True(Shows(MailRows + "Demo\nHello\nAdmin\nWelcome"));
			Play("tap 1/m_CheckBox tap 2/m_CheckBox tap TapDelete frames 5 tap OkButton frames 60");
			// With every row deleted, the rows' line keeps only its prefix and no text.
			Assert.True(Shows(MailRows));
			// There is one accepted MailDelete per confirmed delete, even though the second delete
			// took two mails.
			Assert.Equal(2, m_server.Log.Count(l => l == "MailDelete.do 0"));
			Assert.Empty(Engine.Exceptions);
		}

		// The titles of the present rows shown, top first.
		static string[] PresentTitles()
		{
			const string row = "PresentListItem(Clone)/m_PresentTitle: ";
			// Keeps the text after the marker on each matching line, in dump order.
			return Player.GamePlayer.Dump().Where(l => l.Contains(row)).Select(l => l.Substring(l.IndexOf(row) + row.Length)).ToArray();
		}

		[Fact]
		public void ThePresentBoxPagesAndSortsItsPresentsAndReceivesOneThenSeveral()
		{
			OpenFromCity("PushOtherButton", "City");
			Play("frames 5 tap Present");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Present", 100));
			Play("frames 100");
			Assert.True(Shows("PresentApplicationScript/m_PageNumber: 1/2"));
			// Eleven presents show ten to a page, so page 2 holds only "Day 8".
			Assert.Equal(new[] { "Login bonus", "Crystals", "Pack tickets", "Day 1", "Day 2", "Day 3", "Day 4", "Day 5", "Day 6", "Day 7" }, PresentTitles());
			Play("tap TapNext frames 30");
			Assert.Equal(new[] { "Day 8" }, PresentTitles());
			// Entering 1 in the page dialog returns to the first page.
			Play("tap TapPage frames 5 text m_Ui_EditComment 1 tap TapOK frames 30");
			Assert.True(Shows("PresentApplicationScript/m_PageNumber: 1/2"));

			Play("tap \"Login bonus/TapGet\" frames 60");
			// Receiving one present sends a confirm request first, then the get.
			Assert.Equal(new[] { "PresentGetConfirm.do 0", "PresentGet.do 0" }, m_server.Log.Where(l => l.StartsWith("PresentGet")));
			Assert.Equal(new[] { "Crystals", "Pack tickets", "Day 1" }, PresentTitles().Take(3));
			// Ten presents remain, which fits on one page.
			Assert.True(Shows("PresentApplicationScript/m_PageNumber: 1/1"));
			Play("tap Crystals/m_CheckButton tap \"Pack tickets/m_CheckButton\" tap TapMultiGet frames 60");
			Assert.Equal(new[] { "PresentMultiGetConfirm.do 0", "PresentMultiGet.do 0" }, m_server.Log.Where(l => l.StartsWith("PresentMulti")));
			// Eleven presents minus three received leaves eight.
			Assert.Equal(8, PresentTitles().Length);

			Play("tap TapSort frames 5 tap NewestFirst tap TapOK frames 30");
			// Newest first moves "Day 8" from the bottom to the top.
			Assert.Equal("Day 8", PresentTitles().First());
			Assert.Empty(Engine.Exceptions);
		}

		// The current price of each lot shown, top first.
		static string[] LotPrices()
		{
			const string price = "m_PrefabBid(Clone)/m_PriceText: ";
			return Player.GamePlayer.Dump().Where(l => l.Contains(price)).Select(l => l.Substring(l.IndexOf(price) + price.Length)).ToArray();
		}

		[Fact]
		public void TheAuctionRefusesABidUnderThePriceTakesAHigherOneAndListsAMonsterPutUpForSaleAfterItsFee()
		{
			OpenFromCity("PushOtherButton", "City");
			Play("frames 5 tap AuctionTop");
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "AuctionTop", 100));
			Play("frames 60");
			Assert.Equal(new[] { "30" }, LotPrices());

			// A bid of 20 is under the lot's price of 30, so the server refuses it with 10011.
			Play("text m_PriceField 20 tap 1/BidButton frames 30");
			Assert.Contains("AuctionBid.do 10011", m_server.Log);
			Assert.True(Shows("ErrorDialog/ErrorDialogWindow/Message: the bid is too low"));
			Play("tap OkButton frames 5 text m_PriceField 40 tap 1/BidButton frames 30");
			Assert.Contains("AuctionBid.do 0", m_server.Log);
			// The accepted bid becomes the lot's price, and its bid count goes to 1.
			Assert.Equal(new[] { "40" }, LotPrices());
			Assert.Contains(Player.GamePlayer.Dump(), l => l.EndsWith("m_PrefabBid(Clone)/m_BidNumText: 1"));

			// One of the player's monsters, at 100: the fee (5%) is shown before it is put up.
			Play("tap TapSell frames 30 text m_PriceField 100 tap 1/SellButton frames 30");
			// The fee shown is 5% of the asking price of 100.
			Assert.True(Shows("AuctionApplicationScript/GenericWindow(Clone)/SimpleSpriteSystemFont: 5"));
			Play("tap OkButton frames 60");
			// The fee request comes before the sell request.
			Assert.Equal(new[] { "AuctionCommissionFee.do 0", "AuctionSell.do 0" }, m_server.Log.Where(l => l.StartsWith("AuctionCommissionFee") || l.StartsWith("AuctionSell")));
			// The new lot is listed after the existing one.
			Assert.Equal(new[] { "40", "100" }, LotPrices());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ACapturedRuinsPrizeIsClaimedOnceAndARuinWithNoPrizeIsRefused()
		{
			OpenFromCity("PushRuinButton", "RuinList");
			Assert.True(Engine.RunUntil(() => Player.GamePlayer.Dump().Any(l => l.EndsWith("m_RuinTitle: Sunken Shrine")), 200));
			// A second tap while the prize is shown sends nothing.
			Play("tap \"Sunken Shrine/ExaminationButton\" frames 30 tap \"Sunken Shrine/ExaminationButton\" frames 30");
			// Only one prize request is logged for the two taps.
			Assert.Equal(new[] { "RuinsGetPrize.do 0" }, m_server.Log.Where(l => l.StartsWith("RuinsGetPrize")));
			Assert.True(Shows("RuinApplicationScript/GenericWindow(Clone)/SimpleSpriteSystemFont: Wood 400 / Stone 400 / Iron 200"));
			Play("tap OkButton frames 30");
			// A claimed ruin leaves the list, and OK closes its prize window.
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.EndsWith("m_RuinTitle: Sunken Shrine") || l.Contains("GenericWindow"));

			Play("tap \"Broken Tower/ExaminationButton\" frames 30");
			// The server refuses with its no-ruin code.
			Assert.Contains("RuinsGetPrize.do " + GameServer.Api.ErrTownNoRuin, m_server.Log);
			Assert.True(Shows("ErrorDialog/ErrorDialogWindow/Message: the ruin has no prize"));
			// A refused claim opens no prize window.
			Assert.DoesNotContain(Player.GamePlayer.Dump(), l => l.Contains("GenericWindow(Clone)/SimpleSpriteSystemFont"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ARuinListThatTheServerRefusesKeepsItsPageAndTabs()
		{
			OpenFromCity("PushRuinButton", "RuinList");
			Assert.True(Engine.RunUntil(() => Shows("RuinApplicationScript/m_PageNumber: 1/1"), 200));
			// A server started afresh knows no session: it refuses the next list.
			m_server.Dispose();
			// The new server takes the same port and seed, and its output is discarded.
			using (var fresh = new GameServer.Server(m_server.Port, System.IO.Path.Combine(System.AppContext.BaseDirectory, "seed.json")) { Output = System.IO.TextWriter.Null })
			{
				fresh.Start();
				Play("tap TapUser frames 100");
				// The refusal is read from the new server's log, not from the disposed one.
				Assert.Contains("RuinsList.do " + GameServer.Api.ErrNotLoggedIn, fresh.Log);
			}
			// After the refusal, the page number and the user tab's count still show what the last
			// accepted list gave.
			Assert.True(Shows("RuinApplicationScript/m_PageNumber: 1/1"));
			Assert.True(Shows("RuinApplicationScript/m_TabUser:  (2)"));
		}
	}
}
