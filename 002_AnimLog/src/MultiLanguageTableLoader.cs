/*
 * A Unity component that picks the display language and loads its string table, and for later
 * switches also its fonts. On Awake it stores itself as the static instance and reads the saved
 * language. If none is saved, it converts the device locale string into a language, then calls
 * InitLanguage. InitLanguage loads the table, saves the choice, sets the domain info for that
 * language and relabels the error dialog buttons. LoadLanguage does the same for a later switch,
 * and also loads fonts and reapplies the button font to the dialog's texts first. OnDestroy clears
 * the instance and releases the table.
 */
using System;
using UnityEngine;
using SMVC.View;
using ServerDataDefine;
using ServerCommonPacket.Package;

[AddComponentMenu("")]
public class MultiLanguageTableLoader : MonoBehaviour
{
	protected static MultiLanguageTableLoader m_instance = null;

	private static void SetCultureToThread(string culture)
	{
	}
    /// <summary>
    /// Androidから渡された言語文字列をenum型に変換
    /// </summary>
    /// <param name="slang"></param>
    /// <returns></returns>
    public static MLTable.Language ConvAndroidString2Language(string slang)
    {
        MLTable.Language language = MLTable.Language.English;
        // The locale is split on underscore: "zh_CN" gives lang "zh" and country "CN", while "ja"
        // gives an empty country. A null argument throws here.
        string[] sLangCountry = slang.Split('_');
        string lang = sLangCountry[0];
        string country = sLangCountry.Length > 1 ? sLangCountry[1] : string.Empty;

        switch(lang)
        {
        case "en":
        // Any language code not listed below, including an empty one, falls through to English.
        default:
            SetCultureToThread( "en-US" );
            language = MLTable.Language.English;
            break;

        case "zh":
            switch(country)
            {
            case "TW":
            case "HK":
            // Any Chinese country other than CN maps to Taiwan, including HK and an empty country.
            default:
                SetCultureToThread( "zh-TW" );
                language = MLTable.Language.Taiwan;
                break;

            case "CN":
                SetCultureToThread( "zh-CN" );
                language = MLTable.Language.Chinese;
                break;
            }
            break;

        case "ko":
            SetCultureToThread( "ko-KR" );
            language = MLTable.Language.Korean;
            break;

        case "ja":
            SetCultureToThread( "ja-JP" );
            language = MLTable.Language.Japanese;
            break;

        case "fr":
            SetCultureToThread( "fr-FR" );
            language = MLTable.Language.French;
            break;

        case "de":
            SetCultureToThread( "de-DE" );
            language = MLTable.Language.Deustch;
            break;

        case "es":
            SetCultureToThread( "es-ES" );
            language = MLTable.Language.Spanish;
			break;
	
        case "pt":
            // Portuguese gets a culture with no region, unlike the other cases.
            SetCultureToThread( "pt" );
            language = MLTable.Language.Portugal;
            break;
		}
		
        return language;
	}
	
	/// <summary>
	/// 余剰したゲームオブジェクトの更新処理
	/// </summary>
	private static void InitializeGlobalObjects()
	{
		//エラーダイアログ内のボタンテキストの設定
		//エラーダイアログがあるかをチェック
		ErrorDialog ErroObj = FindObjectOfType(typeof(ErrorDialog)) as ErrorDialog;
		// The dialog or its window may be absent, in which case no labels are changed.
		if (ErroObj != null && ErroObj.m_windowObj != null)
		{
			GenericWindow window = ErroObj.m_windowObj.GetComponent<GenericWindow>();
			//OKボタン
			if (window != null)
			{
				if (window.m_OkButton != null)
				{
					UIButton okBtnSp = window.m_OkButton.GetComponent<UIButton>();
					if (okBtnSp != null)
					{
						// Both button labels come from the table that is currently loaded, so this
						// must run after MLTable.LoadTable.
						okBtnSp.spriteText.Text = MLTable.GetString(849);
					}
				}
				if (window != null)
				{
					if (window.m_CancelButton != null)
					{
						UIButton canBtnSp = window.m_CancelButton.GetComponent<UIButton>();
						if (canBtnSp != null)
						{
							canBtnSp.spriteText.Text = MLTable.GetString(850);
						}
					}
				}
			}
		}
	}
	private static void ReinitializeGlobalObjects()
	{
		//ErrorDialogのテキストの再読込
		ErrorDialog errDlg = FindObjectOfType( typeof(ErrorDialog) ) as ErrorDialog;
		if( errDlg ) {
			// Passing true also covers inactive children, so a hidden dialog gets the new font
			// too.
			SpriteText[] arrayComp = errDlg.GetComponentsInChildren<SpriteText>( true );
			for( int cnt = 0 ; cnt < arrayComp.Length ; ++cnt ) {
				MLFont.SetButtonFont( arrayComp[ cnt ] );
			}
		}
		
		// Fonts are set before the label texts are rewritten.
		InitializeGlobalObjects();
	}
	
    public static void LoadLanguage(MLTable.Language lng)
    {
        MLTable.LoadTable(lng);

        // The font is chosen from the language the table reports, so the table must be loaded
        // first.
        MLFont.Load(MLTable.GetLanguage());

		ServerComWork.UserPrefs.SetLanguage(lng);
		// Saving right after setting keeps the choice for the next Awake, which skips locale
		// detection when a language is stored.
		ServerComWork.UserPrefs.Save();
		ServerComWork.SetOperateDomainInfo( lng );
		
		ReinitializeGlobalObjects();
	}
	
	/// <summary>
	/// 言語データを初期化する
	/// </summary>
	/// <param name="lng">読み込み対象の言語ID</param>
	public void InitLanguage(MLTable.Language lng)
	{
		// Unlike LoadLanguage, this path loads no fonts and does not reset the dialog fonts.
		MLTable.LoadTable(lng);
		ServerComWork.UserPrefs.SetLanguage(lng);
		ServerComWork.UserPrefs.Save();
		ServerComWork.SetOperateDomainInfo( lng );
		
		InitializeGlobalObjects();
	}

    void Awake()
    {
        m_instance = this;

        MLTable.Language lng = ServerComWork.UserPrefs.GetLanguage();
        // None means no language has been saved yet, as on a first run.
        if (lng == MLTable.Language.None) {
            // 言語をAndroidから取得し、設定値に保存する
            lng = ConvAndroidString2Language(BundleInfo.GetCurrentLanguage());
        }
        InitLanguage(lng);
    }

    void OnDestroy()
    {
        m_instance = null;
		// The table is released together with the instance, so static calls after this cannot rely
		// on loaded strings.
		MLTable.OnDestroy();
    }

	public static void ClearTable()
	{
		MLTable.Clear();
	}
	
	public static void ClearFont()
	{
		MLFont.Clear();
	}
}
