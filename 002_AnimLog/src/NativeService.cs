/*
 * Bridges to the Android activity through Unity's JNI helpers: each native method fetches
 * UnityPlayer.currentActivity and calls a Java method on it by name, so every such call needs a
 * running Android player and an activity that defines that method. Two key lookups, one for invite
 * data and one for play-bit data, ask the activity whether the key exists before reading it and
 * return an empty string otherwise. Other calls clear those stored values, set counter flags, show
 * a quit dialog or toggle the status bar.
 */
using UnityEngine;

public class NativeService
{
	/// <summary>
	/// Google PlayからNativeのレベル＆チュートリアル報酬実績を削除する
	/// </summary>
	/// <remarks>
	/// iOSはGameCenterで別途やってるからいいよね？ユニークユーザーが欲しいのでAndroidのみここでやる
	/// </remarks>
	public static void ResetAchievements( )
	{
	}
	
	/// <summary>
	/// 招待コードを取得する
	/// </summary>
	/// 
	private static string GetInviteData( string key )
	{
		var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		// Checking for the key first means an absent key is never read; the caller gets
		// string.Empty instead.
		bool result = jo.Call<bool>( "atomContainKey", key );
		string ret = string.Empty;
		if( result ){
			ret = jo.Call<string>( "getAtomValue", key );
		}
		return ret;
	}
	public static string GetInviteParamCid()
	{
		// The cid and serial getters differ only in the key they pass to GetInviteData.
		return GetInviteData( "cid" );
	}

	public static string GetInviteParamSerial()
	{
		return GetInviteData( "serial" );
	}

    /// <summary>
    /// アプリケーション終了ダイアログを表示
    /// </summary>
    public static void QuitApplicationDialogue()
    {
		string message = "Quit Application";
		string posBtn = "YES";
		string negBtn = "CANCEL";
		
		var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		// Passes an empty first string, the message and the two button labels, followed by the
		// strings "IAPObserver" and "QuitApplication" for the Java method to use.
		jo.Call( "applicationDialogue" , string.Empty , message , posBtn , negBtn , "IAPObserver" , "QuitApplication" );
    }

    /// <summary>
    /// 招待コードをクリアする
    /// </summary>
    public static void ClearInviteCode()
    {
		var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		// Clears the stored invite values on the Java side in one call; no key is passed.
		jo.Call( "clearAtomValue" );
    }

    /// <summary>
    /// 招待コードを取得する
    /// </summary>
    private static string GetPlayBitData( string key )
    {
		var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		// Uses the same contains-then-get pattern as GetInviteData, but calls the activity's
		// play-bit methods.
		bool result = jo.Call<bool>( "isPlayBitContainKey", key );
		string ret = string.Empty;
		if( result ){
			ret = jo.Call<string>( "getPlayBitValue", key );
		}
		return ret;
    }

	public static string GetPlaybitParamTid()
	{
		return GetPlayBitData( "tid" );
	}

	public static void ClearPlaybitCode()
	{
		var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		jo.Call( "clearPlayBitValue" );
	}

	//ユーザー作成の報酬受け取りフラグを立てる
	public static void SetUserCreateRewardFlag()
	{
		var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		// This method and SetTutorialClearRewardFlag call setCounterPoint with the same trailing
		// zeros and differ only in the first argument, 2 here and 3 there.
		jo.Call( "setCounterPoint" , 2 , 0 , 0 );
	}

	//チュートリアル完了の報酬受け取りフラグを立てる
	public static void SetTutorialClearRewardFlag()
	{
		var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		jo.Call( "setCounterPoint" , 3 , 0 , 0 );
	}

	// Android向けのAppsFlyer ユーザー作成処理
	public static void NotifyAppsFlyerUserCreateEvent()
	{
	}

	// Android向けのAppsFlyer チュートリアル完了処理
	public static void NotifyAppsFlyerTutorialClearEvent()
	{
	}

	// Android向けのAppsFlyer コンバージョン処理
	public static void NotifyAppsFlyerBuyCPEvent(string productName, string currencyCode, float productValue)
	{
	}

	// プラットフォームへの移動
	public static void NdEnterPlatform()
	{
	}

	// AppBBSへの移動
	public static void NdEnterAppBBS()
	{
	}
	
	// お問い合わせ
	public static void NdUserFeedback()
	{
	}

    // Fox開始プロセス
    public static void NotifyFoxStart()
    {
    }

    // Fox向けのユーザー作成処理
    public static void NotifyFoxUserCreateEvent()
    {
    }
    
    // Fox向けのチュートリアル完了処理
    public static void NotifyFoxTutorialClearEvent()
    {
    }
    
    // Fox向けのコンバージョン処理
    public static void NotifyFoxBuyCPEvent(string productName, string currencyCode, float productValue)
    {
    }

    // Foxセッション開始
    public static void NotifyFoxStartSession()
    {
    }

    // Foxセッション終了
    public static void NotifyFoxEndSession()
    {
    }

    /// <summary>
    /// ステータスバー表示処理
    /// </summary>
    public static void ShowStatusBar(bool bShow)
    {
        var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // bShow is passed straight to the activity's changeStatusBar method.
        jo.Call("changeStatusBar" , bShow);
    }
}
