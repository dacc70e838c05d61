using UnityEngine;
using System.Collections;

/// <summary>
/// Shared connection state: the server entry in use, the base URL that every X.do request is
/// built on, the request headers, the player's saved settings and the values AUTH returns.
/// Before AUTH the base URL is the selected ServerPreferences entry's auth host; SetAuthInfo
/// moves it to the game server (sim_fqdn) that AUTH names.
/// </summary>
public class ServerComWork
{
	// 接続先設定
	public static ServerPreferences			Preferences	= new ServerPreferences();
	public static ServerPreferences.Type	ServerType	= ServerPreferences.Type.RELEASE;

	public static Hashtable			hsHeader	= new Hashtable();			//!< 送信ヘッダ
	public static UserPreferences	UserPrefs	= new UserPreferences();	//!< 保存設定

	public static int		userID		= -1;					//!< ユーザID(AUTHで確定)
	public static string	stSimFqdn	= string.Empty;			//!< ゲームサーバ
	public static string	stActFqdn	= string.Empty;			//!< アクションサーバ
	public static string	stActPort	= string.Empty;			//!< アクションサーバのポート
	public static string	stSerialID	= string.Empty;
	public static string	stLocale	= "ja_JP";				//!< 日時表示のロケール
	public static string	stOpURL			= string.Empty;		//!< 運営情報ページ
	public static string	stUseragreeURL	= string.Empty;		//!< 利用規約ページ
	public static string	stBundleURL		= string.Empty;		//!< アセットバンドル
	public static string	stBundleURLFull	= string.Empty;

	protected static ServerPreferences.Settings settings {
		get { return Preferences.GetSettings(ServerType); }
	}

	/// <summary>
	/// Base of every request URL, ending with '/'.
	/// </summary>
	public static string stBaseURL {
		get {
			if (stSimFqdn != string.Empty) {
				return settings.m_prefix + stSimFqdn + "/";
			}
			return settings.m_authPrefix + settings.m_auth + "/";
		}
	}

	public static string stAuthHost {
		get { return settings.m_auth; }
	}

	public static string stHostIdentifier {
		get { return ServerType.ToString(); }
	}

	public static string stKCID {
		get { return UserPrefs.GetKCID(); }
	}

	// 送信ヘッダを作る
	public static void CreateHeader()
	{
		hsHeader = new Hashtable();
		hsHeader["User-Agent"]		= "Game/" + BuildTime.LORMENIA_BUNDLE_VERSION;
		hsHeader["Accept-Language"]	= stLocale.Replace('_', '-');
	}

	// AUTHの結果を保管する
	public static void SetAuthInfo(int user_id, string sim_fqdn, string act_fqdn, string act_port, string serial_id)
	{
		userID		= user_id;
		stSimFqdn	= (sim_fqdn != null) ? sim_fqdn : string.Empty;
		stActFqdn	= (act_fqdn != null) ? act_fqdn : string.Empty;
		stActPort	= (act_port != null) ? act_port : string.Empty;
		stSerialID	= (serial_id != null) ? serial_id : string.Empty;
	}

	/// <summary>
	/// Picks the locale and the per-language pages of the info domain.
	/// </summary>
	public static void SetOperateDomainInfo(MLTable.Language lng)
	{
		string dir;
		switch (lng) {
		case MLTable.Language.English:	stLocale = "en_US";	dir = "en";	break;
		case MLTable.Language.Chinese:	stLocale = "zh_CN";	dir = "zh";	break;
		case MLTable.Language.Taiwan:	stLocale = "zh_TW";	dir = "tw";	break;
		case MLTable.Language.Korean:	stLocale = "ko_KR";	dir = "ko";	break;
		case MLTable.Language.French:	stLocale = "fr_FR";	dir = "fr";	break;
		case MLTable.Language.Deustch:	stLocale = "de_DE";	dir = "de";	break;
		case MLTable.Language.Spanish:	stLocale = "es_ES";	dir = "es";	break;
		case MLTable.Language.Portugal:	stLocale = "pt_PT";	dir = "pt";	break;
		case MLTable.Language.Japanese:
		default:						stLocale = "ja_JP";	dir = "ja";	break;
		}
		stOpURL			= settings.m_opDomain + dir + "/";
		stUseragreeURL	= stOpURL + "useragree/";
		CreateHeader();
	}
}
