/*
 * Calls into Android through JNI. Each static method builds fresh AndroidJavaClass handles, either
 * for a Java helper class or for the current Unity player activity, and calls named Java methods
 * on them, so no state is kept between calls. The date and time helpers turn millisecond or second
 * counts into seconds. Where needed they add the server clock from ServerWebAccessMain.RealTime,
 * then format the result in the Asia/Tokyo zone with ServerComWork.stLocale. The review prompt
 * reads localized strings from MLTable and opens a native dialog only when no connected plugin
 * handler is found.
 */
using UnityEngine;

public class BundleInfo {
	public enum DateStyle : int {
		FULL,
		LONG,
		MEDIUM,
		SHORT,
	};

	public enum ReviewLevel : int {
		REVIEW_TEST			= -1,	// デバッグ用
		REVIEW_TUTORIAL		= 1,	// チュートリアル完了時
		REVIEW_CITYEXPAND	= 2,	// 初めて拡張資金を使った時
		REVIEW_SHOP			= 3,	// 初めて交易所でアイテムを出品した時
	}

	public static string GetBuildVersion()
	{
		// Asks the Java side for the app's version name; a new class handle is created on every
		// call.
		AndroidJavaClass pluginCBundleInfo = new AndroidJavaClass("jp.co.dorbetor.cs1.lormenia.BundleInfo");	
		string     version         = pluginCBundleInfo.CallStatic<string>("getVersionName");	
		return version;
	}

	public static  string GetUUID()
	{
		string bundleclass        = "com.dorbetor.kingdomconquestii.GameMainActivity";
		AndroidJavaClass pluginCBundleInfo = new AndroidJavaClass(bundleclass);	
		string uuid0	= pluginCBundleInfo.CallStatic<string>("getUUID");	
		return uuid0;
	}

	public static void DeleteUUID() 
	{
	}
		
	/// <summary>
	/// Shared by the pattern-based formatters; sec is passed to Java as whole seconds.
	/// </summary>
	private static string _GetSystemDateTimeFmt(long sec, string fmt, string loc, string tz)
	{
		AndroidJavaClass pluginCBundleInfo = new AndroidJavaClass("jp.co.dorbetor.cs1.lormenia.BundleInfo");	
		string dateTime	= pluginCBundleInfo.CallStatic<string>("getSystemDateTimeFmt", sec, fmt, loc, tz);	
		return dateTime;
	}

	private static string _GetSystemDateTime(long sec, string loc, string tz, int style)
	{
		AndroidJavaClass pluginCBundleInfo = new AndroidJavaClass("jp.co.dorbetor.cs1.lormenia.BundleInfo");	
		string dateTime	= pluginCBundleInfo.CallStatic<string>("getSystemDateTime", sec, loc, tz, style);	
		return dateTime;
	}
	
	public static  string GetSystemDateTime0(long msec, DateStyle style) {
		// The millisecond count is truncated to seconds, for example 1999 ms becomes 1 s.
		long sec = (long)((double)msec/1000);
		
		return _GetSystemDateTime(sec, ServerComWork.stLocale, "Asia/Tokyo", (int)style);
	}

	public static  string GetSystemDate0(long msec, DateStyle style)
	{
		long sec = (long)((double)msec/1000);
		
		AndroidJavaClass pluginCBundleInfo = new AndroidJavaClass("jp.co.dorbetor.cs1.lormenia.BundleInfo");	
		string     loc             = ServerComWork.stLocale;	// Locale
		string     tz              = "Asia/Tokyo";	
		int        style0           = (int)style;
		string dateStr	= pluginCBundleInfo.CallStatic<string>("getSystemDate", sec, loc, tz, style0);	
		return dateStr;
	}

	/// <summary>
	/// Here sec is an offset from the server clock, not an absolute time: RealTime is divided by
	/// 1000 as milliseconds and added, so 60 means one minute after the current server time.
	/// </summary>
	public static  string GetSystemDateTime(long sec, DateStyle style)
	{
		sec += (long)((double)ServerWebAccessMain.RealTime/1000);
		
		return _GetSystemDateTime(sec, ServerComWork.stLocale, "Asia/Tokyo", (int)style);
	}
	
	public static  string GetSystemDateTimeNow(DateStyle style)
	{		
		// An offset of 0 yields the current server time itself.
		return GetSystemDateTime(0, style);
	}
		
	protected static string getSystemDateTimeFmt(long sec, string fmt, string loc, string tz)
	{
		return _GetSystemDateTimeFmt(sec, fmt, loc, tz);
	}
	
	public static  string GetSystemTimeFmt(long sec, string fmt)
	{
		// Same offset rule as GetSystemDateTime: sec counts from the current server time.
		sec += (long)((double)ServerWebAccessMain.RealTime/1000);
		return getSystemDateTimeFmt(sec, fmt, ServerComWork.stLocale, "Asia/Tokyo");
	}
	
	public static  string GetKCTime()
	{
		// Formats the current server time as hours, minutes and seconds, then labels it with the
		// fixed JST suffix, matching the Asia/Tokyo zone used for formatting.
		long sec = (long)((double)ServerWebAccessMain.RealTime/1000);
		
		string timeStr = getSystemDateTimeFmt(sec, "HH:mm:ss", ServerComWork.stLocale, "Asia/Tokyo");	
		return timeStr + " JST";
	}

	// 指定URIの外部アプリケーション起動を試みる
	public static bool OpenURL(string url)
	{
		// The Java activity method is called with the url, and true is returned whatever that call
		// does.
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("openURL", url);
		return true;
	}

	public static bool CanOpenURL(string url)
	{
		return true;
	}
	
	public static string GetCurrentLanguage()
	{
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		string ret = currentActivity.Call<string>("getCurrentLanguage");
		return ret;
	}

	/// <summary>
	/// 文字列をクリップボードにコピーします。
	/// </summary>
	/// <param name="str">コピーする文字列</param>
	public static void SetTextToClipboard(string str)
	{
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("setTextToClipBoard", str);
	}

	public static bool IsReceiveMemoryWarning() {
		bool ret = false;
		return ret;
	}

	public static void ResetMemoryWarning() {
	}

	// Androidログ
	public static void Log(string str) {
		// Writes at debug level under the tag "UnityApp".
		AndroidJavaClass log = new AndroidJavaClass ("android.util.Log");
		log.CallStatic<int>( "d", "UnityApp", str );
	}
		
	public static void setNoahID(string noah_id) {
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("setNoahID", noah_id);
	}

	// レビュー表示
	public static void PostReview(string header, string message, string yes_button, string cancel_button, int level) {
		// The level and the account id are converted to strings before being passed to Java; the
		// dialog also gets an https URL built from the server's SIM FQDN.
		string level_str = System.Convert.ToString(level);
		string acc_id = System.Convert.ToString(ServerComWork.userID);
		string sim_fqdn = ServerComWork.stSimFqdn;
		string url = "https://" + sim_fqdn;
		
		// ノアプラグインが存在する時はノア側で出す
		LormeniaNoahHandler noah_handler = LormeniaNoahHandler.GetInstance();
		// When the handler exists and is connected, nothing is shown from here; the activity
		// dialog is used only in the other case.
		if ((noah_handler != null) && (noah_handler.isConnected())) {
		} else {
			AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			
			currentActivity.Call ("CreateReviewDialog", header, message, yes_button, cancel_button, level_str, acc_id, url);
		}
	}

	/// <summary>
	/// Fills the prompt with localized header, message and yes/no button texts, then hands the
	/// given level to PostReview.
	/// </summary>
	public static void PostReviewGooglePlay(int level) {
		string header = MLTable.GetString(371);		// ストアのレビューを評価してくれませんか？
		string message = MLTable.GetString(372);	// 後でもう一度表示する
		string yes_button = MLTable.GetString(1170);		// はい
		string cancel_button = MLTable.GetString(1169);		// いいえ
		PostReview(header, message, yes_button, cancel_button, level);
	}

	
	// ノアプラグイン用デバイス登録メソッド
	public static void RegistNotification(string acc_id) {
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("registDevice", acc_id);
	}
}
