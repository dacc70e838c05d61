using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void PrebootLoadsBootstrapWhichLoadsTheFirstScene()
		{
			TestSetup.Start("preboot");
			Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Count >= 3, 30));
			Assert.Equal(new[] { "preboot", "bootstrap", AppGlobal.firstScene }, Engine.LoadedScenes.Take(3));
			Assert.Empty(Engine.Exceptions);
			// The global objects outlive the scene change.
			Assert.NotNull(Object.FindObjectOfType<AppGlobal>());
			Assert.NotNull(Object.FindObjectOfType<QuitManager>());
		}

		[Fact]
		public void BootstrapLoadsTheLanguageTableFromResources()
		{
			TestSetup.Start("bootstrap");
			Engine.RunUntil(() => Engine.LoadedScenes.Count >= 2, 30);
			// No language saved and none from the device: English, saved for the next start.
			Assert.Equal(MLTable.Language.English, MLTable.GetLanguage());
			Assert.Equal(MLTable.Language.English, ServerComWork.UserPrefs.GetLanguage());
			Assert.Equal("OK", MLTable.GetString(849));
			Assert.Equal("Cancel", MLTable.GetString("ML_Cancel"));
		}
	}
}
