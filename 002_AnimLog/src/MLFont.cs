using UnityEngine;

/// <summary>
/// The bitmap fonts of the multi-language tables: each language's label font and button font (a
/// font definition and its material), handed to MLTableForSprite, which sets them on SpriteTexts.
/// </summary>
public static class MLFont
{
	// {0} is the language postfix, as in the table file names (JA, EN, ...).
	private const string FONT_TEXT_PATH = "MultiLanguageFont/Font_{0}";
	private const string FONT_MATERIAL_PATH = "MultiLanguageFont/Font_{0}_mat";
	private const string BUTTON_FONT_TEXT_PATH = "MultiLanguageFont/ButtonFont_{0}";
	private const string BUTTON_FONT_MATERIAL_PATH = "MultiLanguageFont/ButtonFont_{0}_mat";

	// Same order as MLTable.Language.
	private static readonly string[] Postfix = new string[]
	{
		"JA",
		"EN",
		"ZH",
		"TW",
		"KO",
		"FR",
		"DE",
		"ES",
		"PT"
	};

	private static MLTable.Language m_Language = MLTable.Language.None;

	/// <summary>
	/// Loads the fonts of a language and gives them to MLTableForSprite. A font whose definition
	/// or material is missing is not used, and SpriteTexts keep the font they have.
	/// </summary>
	public static void Load(MLTable.Language language)
	{
		Clear();
		if (language <= MLTable.Language.None || language >= MLTable.Language.MAX)
		{
			return;
		}
		m_Language = language;
		string postfix = Postfix[(int)language];

		TextAsset fontText = ResourceManager.Load(string.Format(FONT_TEXT_PATH, postfix), typeof(TextAsset)) as TextAsset;
		Material fontMaterial = ResourceManager.Load(string.Format(FONT_MATERIAL_PATH, postfix), typeof(Material)) as Material;
		MLTableForSprite.SetFont(fontMaterial, fontText);

		TextAsset buttonText = ResourceManager.Load(string.Format(BUTTON_FONT_TEXT_PATH, postfix), typeof(TextAsset)) as TextAsset;
		Material buttonMaterial = ResourceManager.Load(string.Format(BUTTON_FONT_MATERIAL_PATH, postfix), typeof(Material)) as Material;
		MLTableForSprite.SetButtonFont(buttonMaterial, buttonText);
	}

	/// <summary>Sets the button font of the loaded language on a SpriteText.</summary>
	public static void SetButtonFont(SpriteText spText)
	{
		if (spText == null)
		{
			return;
		}
		MLTableForSprite.SetButtonFont(spText);
	}

	public static void Clear()
	{
		m_Language = MLTable.Language.None;
		MLTableForSprite.ClearFont();
	}

	public static void OnDestroy()
	{
		Clear();
	}
}
