/*
 * Connects the game to the Noah SDK and relays the SDK's callbacks, showing an Android banner only
 * on the title screen. Start calls Connect, and the result comes back as a JSON string to
 * OnConnect, whose Success case runs Connected; that sets connected, commits the action and tries
 * BannerView. BannerView needs the loaded scene named "title", isTitle set by OnTitleStart, and
 * connected; while a web view is open it sets openWhenWebViewClosed instead, and OnCloseWebView
 * acts on that flag. Every callback decodes its argument into a Hashtable and forwards it to the
 * matching delegate on Noah.Instance, logging a warning when that delegate is unset.
 */
using UnityEngine;
using System.Collections;

using NoahUnity;

public class LormeniaNoahHandler : MonoBehaviour, NoahHandlerInterface
{
	/// <summary>
	/// Passed to SetDebugMode in Start; being const, changing it needs a rebuild.
	/// </summary>
	private const bool noahDebug = false;


	string app_id = "YOUR_APP_ID";
	string secret_key = "YOUR_SECRET_KEY";
	string action_id = "YOUR_ACTION_ID";

	/// <summary>
	/// Tracks whether this handler has shown the Android banner, so BannerView skips a second
	/// ShowBannerView call.
	/// </summary>
	private bool isBannerView = false;

	/// <summary>
	/// One of the three conditions BannerView checks; OnTitleStart sets it and OnTitleEnd clears
	/// it.
	/// </summary>
	private bool isTitle = false;
	private bool isWebView = false;

	/// <summary>
	/// Set to true only in Connected; nothing in this class sets it back to false.
	/// </summary>
	private bool connected = false;

	/// <summary>
	/// Remembers that a banner should be shown once the web view closes; OnCloseWebView reads and
	/// clears it.
	/// </summary>
	private bool openWhenWebViewClosed = false;

	/// <summary>
	/// Requires an active GameObject named "Noah" carrying this component; GameObject.Find does not
	/// see inactive objects.
	/// </summary>
	public static LormeniaNoahHandler GetInstance()
	{
		GameObject go = GameObject.Find("Noah");
		LormeniaNoahHandler noahHandler = go.GetComponent<LormeniaNoahHandler>();
		return noahHandler;
	}

	public void Awake ()
	{
		// Keeps the handler alive across scene loads, so the title checks in BannerView see later
		// scenes.
		DontDestroyOnLoad(this.transform.gameObject);
	}

	// Use this for initialization
	public void Start ()
	{
		Debug.Log("Noah LormeniaHandler Start!!");
		
		Debug.Log("Noah Version:" + Noah.Instance.GetVersion());
		Debug.Log("Noah Connect APP ID:" + app_id + " DebugMode:" + noahDebug);

		Noah.Instance.SetDebugMode(noahDebug);

		Noah.Instance.SetBannerEffect(Noah.BannerEffect.EffectUp);

		// The outcome is delivered later to OnConnect, whose Success case calls Connected.
		Noah.Instance.Connect(app_id, secret_key, action_id, null, null);
	}

	public bool isConnected ()
	{
		return connected;
	}
	
	private void Connected ()
	{
		Debug.Log("Noah ID:" + Noah.Instance.GetNoahID());
		connected = true;
		// Runs on every successful connect, including each reconnect after a resume.
		Noah.Instance.Commit(action_id, null);

		BundleInfo.setNoahID(Noah.Instance.GetNoahID());
		
		BannerView();
	}

	public bool EnableReviewFlag()
	{
		// Once OnReview receives Ok it stores a display count of 1, so this returns false from
		// then on.
		return connected && Noah.Instance.GetReviewFlag() && ServerComWork.UserPrefs.GetNoahReviewDisplayCount() == 0;
	}

	public bool ShowOfferButtonFlag()
	{
		return connected && Noah.Instance.GetOfferFlag();
	}

	private void BannerView ()
	{
		// Defers even when no banner was showing, so a connect that completes during a web view
		// still shows the banner afterwards.
		if (isWebView) {
			openWhenWebViewClosed = true;
			return;
		}

		if (Application.loadedLevelName.Equals("title") && isTitle && connected) {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			}
			else if (Application.platform == RuntimePlatform.Android && isBannerView == false) {
				var bannerSize = Noah.BannerSize.SizeStandard;
				int x;

				x = 0;
				
				// Example: a 1280x720 screen has aspect 1.777, which is not below 1.5, so v_rate =
				// 720/640 = 1.125, virt_width = 960*1.125 = 1080, poll_width = 200 and x = 100. A
				// 1024x768 screen (aspect 1.333) keeps x at 0.
				float base_aspect = (float)3 / (float)2;
				float screen_aspect = (float)Screen.width / (float)Screen.height;
				Debug.Log("base_aspect: " + base_aspect);
				Debug.Log("screen_aspect: " + screen_aspect);
				
				if (base_aspect > screen_aspect) {
				}
				else {
					// Scales a 960x640 layout to the screen height; x is half the leftover width,
					// which centres that layout horizontally.
					float v_rate = (float)Screen.height / 640;
					Debug.Log("v_rate: " + v_rate);
					
					float virt_width = 960 * v_rate;
					Debug.Log("virt_width: " + virt_width);
					
					float poll_width = Screen.width - virt_width;
					Debug.Log("poll_width: " + poll_width);
					
					x = (int)(poll_width / 2);
					Debug.Log("bannerPosX: " + x);
					
					
				}
				
				Vector2 size = Noah.Instance.GetBannerSize(bannerSize);
				
				// Example: with a 720-pixel screen and a 50-pixel banner, y = 670.
				int y = Screen.height - (int)size.y;
				int z = 1;
				
				Debug.Log(string.Format("Noah BannerView at {0},{1} x{2}.",x, y, z));

				Noah.Instance.SetBannerEffect(Noah.BannerEffect.EffectUp);

				Noah.Instance.ShowBannerView(bannerSize, x, y, null);

				// Guards against showing a second banner on repeat calls; OnTitleEnd, OnOpenWebView
				// and the pause path clear it when they close the banner.
				isBannerView = true;					
			}
		}
	}

	// Offer
	private void Offer (string uid)
	{
		Debug.Log("Noah Offer:" + uid);
		// Offers always open in landscape orientation.
		Noah.Instance.Offer(uid, Noah.Orientation.Landscape, null);	
	}

	public void Review ()
	{
		Debug.Log("Noah Review");
		Noah.Instance.Review(null);
	}

	public void Offer ()
	{
		// Uses the stored ServerComWork.stKCID as the user id.
		Offer (ServerComWork.stKCID);
	}

	public void OnTitleStart ()
	{	
		Debug.Log("Noah OnTitleStart");

		isTitle = true;

		BannerView();
	}

	public void OnTitleEnd ()
	{
		Debug.Log("Noah OnTitleEnd");

		isTitle = false;
		isBannerView = false;
		// Closed regardless of whether a banner was shown.
		Noah.Instance.CloseBanner();
	}

	public void OnOpenWebView ()
	{
		isWebView = true;
		// Only a banner that was actually showing is marked for reopening here.
		if (isBannerView) {
			openWhenWebViewClosed = true;
			isBannerView = false;
		}
		Noah.Instance.CloseBanner();

	}

	public void OnCloseWebView ()
	{
		isWebView = false;
		if (openWhenWebViewClosed) {
			// isWebView is cleared first; otherwise BannerView would defer again and the banner
			// would never come back.
			BannerView ();
			openWhenWebViewClosed=false;
		}
	}

	private void OnLogin (string uid)
	{
		Debug.Log("Noah SetGUID:" + uid);
		Noah.Instance.SetGUID(uid,null);
	}

	public void OnLogin ()
	{
		Debug.Log("Noah OnLogin");
		// Registers ServerComWork.stKCID with the SDK as the GUID.
		OnLogin (ServerComWork.stKCID);
	}

	public void OnApplicationPause( bool flag ) {
		if( flag ) {
			//Suspend called
			Debug.Log("Noah OnApplicationPause Suspend.");
			// The banner is closed before suspending, and isBannerView is cleared so it reopens.
			Noah.Instance.CloseBanner();
			isBannerView = false;
			Noah.Instance.Suspend();
		}
		else {
			//Resume called
			Debug.Log("Noah OnApplicationPause Resume.");
			Noah.Instance.Resume();
			// Reconnecting sends a successful result through Connected again, which commits once
			// more and, since the pause cleared isBannerView, can reshow the banner.
			Noah.Instance.Connect(app_id, secret_key, action_id, null, null);
		}
	}

	// Destroy時に描画部分をSuspendにして、Closeを呼ぶ
	public void OnDestroy() {
		Debug.Log("Noah OnDestroy.");
		//Suspend called
		Noah.Instance.Suspend();
		Noah.Instance.Close();
	}

	public void On15minutes()
	{
		// Only logs; it makes no SDK call.
		Debug.Log("Noah On15minutes.");
	}

	/*
	 * Noahからのコールバック
	 */
	public void OnCommit(string arg)
	{
		// Unlike OnConnect, nothing here reads the decoded fields, so a null hash just reaches the
		// callback.
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.commitCallback != null) {
			Noah.Instance.commitCallback (hash);
		} else {
			Debug.LogWarning ("Undefined commitCallback");
		}
	}
	public void OnConnect(string arg)
	{
		Debug.Log("onConnect(" + arg + ")");
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.connectCallback != null) {
			Noah.Instance.connectCallback (hash);
		} else {
			Debug.LogWarning ("Undefined connectCallback");
		}
		// The delegate has already been given the hash; only the result handling below is skipped
		// when decoding fails.
		if (hash == null)
			return ;
		
		// Expects a "result" entry whose text parses as an integer for Noah.ConvertResultState.
		string result = hash ["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result))) {
			
		case Noah.ResultState.Unconnected :
			Debug.Log ("Noah OnConnect Unconnected.");
			break;
		case Noah.ResultState.Failure :
			Debug.Log ("Noah OnConnect Failure.");
			break;
		case Noah.ResultState.Success :
			Debug.Log ("Noah OnConnect Success.");
			// Only Success leads to Connected; Unconnected and Failure are logged and leave
			// connected unchanged.
			Connected ();
			break;
		}
	}
	public void OnDelete(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.deleteCallback != null) {
			Noah.Instance.deleteCallback (hash);
		} else {
			Debug.LogWarning ("Undefined deleteCallback");
		}
	}
	public void OnGetPoint(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.getPointCallback != null) {
			Noah.Instance.getPointCallback (hash);
		} else {
			Debug.LogWarning ("Undefined getPointCallback");
		}
	}

	public void OnGUID(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.GUIDCallback != null) {
			Noah.Instance.GUIDCallback (hash);
		} else {
			Debug.LogWarning ("Undefined GUIDCallback");
		}
	}
	public void OnPurchased(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.purchasedCallback != null) {
			Noah.Instance.purchasedCallback (hash);
		} else {
			Debug.LogWarning ("Undefined purchasedCallback");
		}
	}
	public void OnUsedPoint(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.usedPointCallback != null) {
			Noah.Instance.usedPointCallback (hash);
		} else {
			Debug.LogWarning ("Undefined usedPointCallback");
		}
	}
	public void OnBannerView(string arg)
	{
		Debug.Log("OnBannerView:(" + arg + ")");
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		// The same decoded hash goes to both the get and show delegates; each is checked and
		// warned about separately.
		if (Noah.Instance.getBannerViewCallback != null) {
			Noah.Instance.getBannerViewCallback (hash);
		} else {
			Debug.LogWarning ("Undefined getBannerViewCallback");
		}
		if (Noah.Instance.showBannerViewCallback != null) {
			Noah.Instance.showBannerViewCallback (hash);
		} else {
			Debug.LogWarning ("Undefined showBannerViewCallback");
		}
		if (hash == null)
			return ;
		
		string result = hash ["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result))) {
			
		case Noah.ResultState.Unconnected :
			Debug.Log ("Noah OnBannerView Unconnected.");
			break;
		case Noah.ResultState.Failure :
			Debug.Log ("Noah OnBannerView Failure.");
			break;
		case Noah.ResultState.Success :
			Debug.Log ("Noah OnBannerView Success.");
			// 強制的に表示されたときも、表示する
			BannerView ();
			break;
		case Noah.ResultState.Ok :
			Debug.Log ("Noah OnBannerView Ok.");
			break;
		case Noah.ResultState.Close :
			Debug.Log ("Noah OnBannerView Close.");
			break;
		case Noah.ResultState.Change :
			Debug.Log ("Noah OnBannerView Change.");
			break;
		}		
	}
	public void OnReview(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.reviewCallback != null) {
			Noah.Instance.reviewCallback (hash);
		} else {
			Debug.LogWarning ("Undefined reviewCallback");
		}
		if (hash == null)
			return ;
		
		string result = hash ["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result))) {
			
		case Noah.ResultState.Unconnected :
			Debug.Log ("Noah OnReview Unconnected.");
			break;
		case Noah.ResultState.Failure :
			Debug.Log ("Noah OnReview Failure.");
			break;
		case Noah.ResultState.Success :
			Debug.Log ("Noah OnReview Success.");
			break;
		case Noah.ResultState.Ok :
			Debug.Log ("Noah OnReview Ok.");
			// Saving the count right away makes EnableReviewFlag return false on later launches
			// too.
			ServerComWork.UserPrefs.SetNoahReviewDisplayCount(1);
			ServerComWork.UserPrefs.Save();
			break;
		case Noah.ResultState.Close :
			Debug.Log ("Noah OnReview Close.");
			break;
		}		
	}
	/*
	 * RewardのAndroid,Windows用コールバック
	 */
	public void OnRewardView(string arg)
	{
        // Forwards the same hash to both reward delegates, like OnBannerView but without reading
        // any result.
        Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.getRewardViewCallback != null) {
			Noah.Instance.getRewardViewCallback (hash);
		} else {
			Debug.LogWarning ("Undefined getRewardViewCallback");
		}
        if (Noah.Instance.showRewardViewCallback != null) {
			Noah.Instance.showRewardViewCallback (hash);
		} else {
			Debug.LogWarning ("Undefined showRewardViewCallback");
		}
	}
	/*
	 * オファーのAndroid,Windows用コールバック
	 */
	public void OnOffer(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.offerCallback != null) {
			Noah.Instance.offerCallback (hash);
		} else {
			Debug.LogWarning ("Undefined offerCallback");
		}
	}

	/*
	 * BannerClickOffer(誘導のオファー完了時)のAndroidコールバック
	 */
	public void OnBannerClickOfferUnity(string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		// Any result other than Success is ignored.
		string result = hash ["result"].ToString();		
		switch (Noah.ConvertResultState (int.Parse (result))) {
		case Noah.ResultState.Success :
			// Starts the SDK's offer flow that follows a banner click.
			Noah.Instance.OfferFromBanner();
			break;
		}
	}

	/*
	 * Shopコールバック
	 */
	public void OnShop (string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.shopCallback != null) {
			Noah.Instance.shopCallback (hash);
		} else {
			Debug.LogWarning ("Undefined shopCallback");
		}
	}



// for iOS Original SDK

	public void NoahBannerWallViewControllerDidFnish (string arg)
	{
		// The raw string is passed through without JSON decoding, unlike the other callbacks.
		if (Noah.Instance.noahBannerWallViewControllerDidFnishCallback != null) {
			Noah.Instance.noahBannerWallViewControllerDidFnishCallback (arg);
		} else {
			Debug.LogWarning ("Undefined noahBannerWallViewControllerDidFnishCallback");
		}
	}

	public void NoahOfferViewControllerDidDisappear (string arg)
	{
		if (Noah.Instance.noahOfferViewControllerDidDisappearCallback != null) {
			Noah.Instance.noahOfferViewControllerDidDisappearCallback (arg);
		} else {
			Debug.LogWarning ("Undefined noahOfferViewControllerDidDisappearCallback");
		}
	}

	public void OnWidgetOpenUnity (string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		// Only Success opens the widget view; other results do nothing.
		string result = hash ["result"].ToString ();
		switch (Noah.ConvertResultState (int.Parse (result))) {
		case Noah.ResultState.Success:
			Noah.Instance.WidgetView ();
			break;
		}
	}
	
	public void OnWidget (string arg)
	{
		Hashtable hash = NewJSON.JsonDecode (arg)  as Hashtable;
		if (Noah.Instance.widgetCallback != null) {
			Noah.Instance.widgetCallback (hash);
		} else {
			Debug.LogWarning ("Undefined widgetCallback");
		}
	}	
}
