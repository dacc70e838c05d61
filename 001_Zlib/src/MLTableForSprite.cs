////////////////////////////////////////////////
// MLTableForSprite.cs
//
// Multilingual system
// Implemented for 2D sprite @ 2016/04/18
/////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;


///	<summary>
/// MLTableForSprite.
///	MLSystem
///	
///	日本語 翻訳用キーの超簡易解説 
///	
///	ML_ を付けて置くと、ファイルに書き出す時ML変換対象文字になる
///	_S があったら、Sprite用文字になる
/// 
/// 例1:
///  Translate文字列: ML_睡眠  -> 翻訳後: 睡眠
/// 　日本語のビルドを行ったら、"睡眠"と、表示されます。
/// 
///	 英語のビルドを行ったら、"Sleep"と、表示されます。
///	 日本語と英語のfreesetTranslateで表示した文字が変わります。
/// 
/// 例2:
///  Translate文字列: ML_S_睡眠  -> 翻訳後: 睡眠
///	bakedUVが自動的に変わり日本語の"睡眠"と、表示されます
///	
///	日本語と英語で、それぞれ"bake"ボタンを押した時に
///  bakedUVが自動的に変わり英語の"睡眠"と、表示されます
///	
///  過剰な使い方は、ロードや計算などに
///  デメリットがあるため、気をつけて使用して下さい。
/// 
/// 
/// </summary>
[AddComponentMenu("")]
static public class MLTableForSprite
{
	#region Private
	// Lormenia Font.
	static private TextAsset m_LormeniaFntText;
	static private Material m_LormeniaFntMaterial;
	static private TextAsset m_LormeniaBtnFntText;
	static private Material m_LormeniaBtnFntMaterial;
	// multilingual dictionary.
	static private Dictionary<string, string> m_MLDictionary = null;
	#endregion

	#region Using_Sprite_Method
	/// <summary>
	/// Sets the dictionary.
	/// </summary>
	static public void SetDictionary(Dictionary<string, string> dict)
	{
		// The reference is kept, not copied, so later edits to the caller's dictionary show
		// through; passing null makes Translate return empty again.
		m_MLDictionary = dict;
	}
	/// <summary>
	/// Sets the font.
	/// </summary>
	static public void SetButtonFont(Material material, TextAsset Text)
	{
		m_LormeniaBtnFntMaterial = material;
		m_LormeniaBtnFntText = Text;
	}
	/// <summary>
	/// Sets the font.
	/// </summary>
	static public void SetFont(Material material, TextAsset Text)
	{
		m_LormeniaFntMaterial = material;
		m_LormeniaFntText = Text;
	}
	#endregion

	/// <summary>
	/// Translate
	/// </summary>
	static public string Translate(string str )
	{
		// With no table loaded every key yields an empty string, not the key itself, so
		// untranslated text shows as blank.
		if (m_MLDictionary == null)
		{ 
		        return string.Empty;
		}
		// A missing key also returns empty, but logs a warning so gaps in the table can be found.
		if (!m_MLDictionary.ContainsKey(str))
		{
			Debug.LogWarning(string.Format("MLTable::Translate key not found:{0}", str));
            return string.Empty;
		}
		string strFonud = m_MLDictionary[str];
        
		return strFonud;
	}
	/// <summary>
	/// Sets the button font.
	/// </summary>
	static public void SetButtonFont(SpriteText spText)
	{
		// Does nothing until both halves of the button font are set, leaving the sprite's current
		// font in place.
		if (m_LormeniaBtnFntText == null || m_LormeniaBtnFntMaterial == null)
		{
			return;
		}
		spText.SetFont(m_LormeniaBtnFntText, m_LormeniaBtnFntMaterial);
	}
	/// <summary>
	/// Sets the font.
	/// </summary>
	static public void SetFont(SpriteText spText)
	{
		// Same rule as the button font: both the text asset and the material must be set first.
		if (m_LormeniaFntText == null || m_LormeniaFntMaterial == null)
		{
			return;
		}
		spText.SetFont(m_LormeniaFntText, m_LormeniaFntMaterial);
	}
	/// <summary>
	/// Ons the destroy.
	/// </summary>
	static public void OnDestroy()
	{
		// Static state outlives scenes, so this must be called to drop the table and font
		// references.
		ClearTable();
		ClearFont();
	}
	/// <summary>
	/// Clears the table.
	/// </summary>
	static public void ClearTable()
	{
		m_MLDictionary = null;
	}
	/// <summary>
	/// Clears the font.
	/// </summary>
	static public void ClearFont()
	{
		m_LormeniaFntText = null;
		m_LormeniaFntMaterial = null;
		m_LormeniaBtnFntText = null;
		m_LormeniaBtnFntMaterial = null;
	}
}
