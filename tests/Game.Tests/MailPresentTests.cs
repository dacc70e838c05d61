using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The mail box, presents, auction and ruins jobs, through the player's steps against the server stand-in.</summary>
	public class MailPresentTests : ThroughServer
	{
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

			Play("tap TapBack frames 30 tap TapNew frames 10 text m_ToField Demo tap TapSend frames 60");
			Assert.Contains("MailSendMessage.do 10016", m_server.Log);
			Assert.True(Shows("ErrorDialog/ErrorDialogWindow/Message: the subject is empty or too long"));
			Play("tap OkButton frames 2 text m_SubjectField Hello text m_BodyField \"See you\" tap TapSend frames 60");
			Assert.Contains("MailSendMessage.do 0", m_server.Log);
			Assert.Null(GameObject.Find("MailNewWindowPrefab(Clone)"));

			// The sent box has only the new mail: what the inbox's rows drew is gone.
			Play("tap TapSent frames 60");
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
			Assert.True(Shows(MailRows + "Demo\nAgain\nDemo\nHello\nAdmin\nWelcome"));

			Play("tap 1/m_CheckBox tap TapDelete frames 5 tap OkButton frames 60");
			Assert.True(Shows(MailRows + "Demo\nHello\nAdmin\nWelcome"));
			Play("tap 1/m_CheckBox tap 2/m_CheckBox tap TapDelete frames 5 tap OkButton frames 60");
			Assert.True(Shows(MailRows));
			Assert.Equal(2, m_server.Log.Count(l => l == "MailDelete.do 0"));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
