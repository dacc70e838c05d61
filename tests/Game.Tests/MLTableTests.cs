/*
 * Exercises the multi-language string table. Each fact boots the bootstrap scene and waits until
 * at least two scenes are loaded before loading a language's table, then reads strings by row
 * number or by symbol name. The theory converts a device locale string straight to a language,
 * with no boot at all.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MLTableTests
	{
		[Fact]
		public void AnswersByRowAndBySymbolName()
		{
			TestSetup.Start("bootstrap");
			Engine.RunUntil(() => Engine.LoadedScenes.Count >= 2, 30);
			MLTable.LoadTable(MLTable.Language.Japanese);
			Assert.Equal(MLTable.Language.Japanese, MLTable.GetLanguage());
			Assert.Equal("キャンセル", MLTable.GetString(850));
			Assert.Equal("OK", MLTable.GetString("ML_OK"));
			// Past the last row, or an unknown symbol: an empty string.
			Assert.Equal(string.Empty, MLTable.GetString(851));
			Assert.Equal(string.Empty, MLTable.GetString("NO_SUCH_SYMBOL"));
		}

		[Fact]
		public void AMissingTableLeavesEveryRowEmpty()
		{
			TestSetup.Start("bootstrap");
			Engine.RunUntil(() => Engine.LoadedScenes.Count >= 2, 30);
			// After LoadTable for Korean, a row read gives an empty string rather than throwing.
			MLTable.LoadTable(MLTable.Language.Korean);
			Assert.Equal(string.Empty, MLTable.GetString(849));
		}

		/// <summary>
		/// Locales are matched as whole strings, so "zh_CN" and bare "zh" give different languages,
		/// and an empty locale gives English.
		/// </summary>
		[Theory]
		[InlineData("ja", MLTable.Language.Japanese)]
		[InlineData("zh_CN", MLTable.Language.Chinese)]
		[InlineData("zh", MLTable.Language.Taiwan)]
		[InlineData("", MLTable.Language.English)]
		public void DeviceLocalePicksTheLanguage(string locale, MLTable.Language expected)
		{
			Assert.Equal(expected, MultiLanguageTableLoader.ConvAndroidString2Language(locale));
		}
	}
}
