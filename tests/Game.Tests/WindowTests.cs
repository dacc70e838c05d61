/*
 * Tests two window pieces without the server. A pole window builds its generic window from a
 * prefab made in code, and only its first tap sets the status. An info root's title adds a title
 * row and then a spacing row. Each test starts the player fresh at bootstrap.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WindowTests
	{
		static PoleGenericWindowScript OpenWindow()
		{
			TestSetup.Start("bootstrap");
			Engine.RunUntil(() => Engine.LoadedScenes.Count >= 2, 30);
			// The window prefab as the scenes have it: a GenericWindow and its system-font text.
			var prefab = Engine.CreateAsset("GenericWindow");
			var text = Engine.CreateAsset("Text");
			text.transform.parent = prefab.transform;
			prefab.AddComponent<GenericWindow>().m_SystemFontSprite = text.AddComponent<SimpleSpriteSystemFont>();
			var go = new GameObject("Window");
			// Kept inactive until the prefab and text are set, so the script's start on activation
			// finds them in place.
			go.SetActive(false);
			var pole = go.AddComponent<PoleGenericWindowScript>();
			pole.prefabGenericWindow = prefab;
			pole.m_InitialText = "Sure?";
			go.SetActive(true);
			return pole;
		}

		[Fact]
		public void OnlyTheFirstButtonDecidesTheResult()
		{
			var pole = OpenWindow();
			var window = pole.GetComponentInChildren<GenericWindow>();
			Assert.Empty(Engine.Exceptions);
			Assert.Equal("Sure?", window.m_Text);
			Assert.Equal(PoleGenericWindowScript.STATUS.NONE, pole.Status);
			// TapOK sets OK; the Cancel after it leaves that status.
			pole.TapOK();
			pole.TapCancel();
			Assert.Equal(PoleGenericWindowScript.STATUS.OK, pole.Status);
		}

		[Fact]
		public void ASmallWindowsTitleRowIsFollowedByAnEightUnitGap()
		{
			TestSetup.Start("bootstrap");
			var go = new GameObject("TimeInfo");
			go.SetActive(false);
			var info = go.AddComponent<UIInfoRoot>();
			var list = info.m_ScrollList = new GameObject("List").AddComponent<UIScrollList>();
			// One prefab serves both rows, so the title and the gap are both list items.
			info.m_TitleNamePrefab = info.m_ScrollListLineSpacePrefab = Player.GamePlayer.BuildPrefab("ListRow");
			go.SetActive(true);

			info.AddTitle("Builds");
			Assert.Equal(2, list.Count);
			Assert.Equal("Builds", ((UIListItemContainer)list.GetItem(0)).Text);
			Assert.Equal(8f, ((UIListItemContainer)list.GetItem(1)).spriteText.characterSize);
		}
	}
}
