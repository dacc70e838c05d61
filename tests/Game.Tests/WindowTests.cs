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
			pole.TapOK();
			pole.TapCancel();
			Assert.Equal(PoleGenericWindowScript.STATUS.OK, pole.Status);
		}
	}
}
