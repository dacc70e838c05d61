// Stand-in for the Noah ad/offerwall SDK (NoahUnity.Noah): answers plainly as an SDK that never connects; no banner, no offers, no rewards, and no callback ever fires on its own.
using System;
using System.Collections;
using UnityEngine;

namespace NoahUnity
{
	/// <summary>
	/// The SDK entry point, one instance for the whole app. In this stand-in nothing reaches a
	/// Noah server: Connect never succeeds, so no Noah ID, no review or offer flag, no banner and
	/// no offer wall. Callbacks passed to the calls are kept in the matching callback field, but
	/// the stand-in never calls them; only the game's own code could.
	/// </summary>
	public class Noah
	{
		public enum BannerEffect
		{
			EffectUp,		// 下から上へ
		}

		public enum BannerSize
		{
			SizeStandard,	// 標準サイズ
		}

		public enum Orientation
		{
			Landscape,		// 横画面
		}

		/// <summary>
		/// Result of an SDK call as the callbacks report it ("result" in the callback JSON).
		/// </summary>
		public enum ResultState
		{
			Unconnected,
			Failure,
			Success,
			Ok,
			Close,
			Change,
		}

		private static readonly Noah s_instance = new Noah();

		public static Noah Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Turns a "result" number into a ResultState. A number that is not one of the states
		/// counts as Failure.
		/// </summary>
		public static ResultState ConvertResultState(int result)
		{
			if (Enum.IsDefined(typeof(ResultState), result)) {
				return (ResultState)result;
			}
			return ResultState.Failure;
		}

		// コールバック (SDKからの通知。この代替では呼ばれない)
		public Action<Hashtable>	commitCallback;
		public Action<Hashtable>	connectCallback;
		public Action<Hashtable>	deleteCallback;
		public Action<Hashtable>	getPointCallback;
		public Action<Hashtable>	GUIDCallback;
		public Action<Hashtable>	purchasedCallback;
		public Action<Hashtable>	usedPointCallback;
		public Action<Hashtable>	getBannerViewCallback;
		public Action<Hashtable>	showBannerViewCallback;
		public Action<Hashtable>	reviewCallback;
		public Action<Hashtable>	getRewardViewCallback;
		public Action<Hashtable>	showRewardViewCallback;
		public Action<Hashtable>	offerCallback;
		public Action<Hashtable>	shopCallback;
		public Action<Hashtable>	widgetCallback;
		public Action<string>		noahBannerWallViewControllerDidFnishCallback;
		public Action<string>		noahOfferViewControllerDidDisappearCallback;

		private bool	m_debugMode;
		private bool	m_suspended;

		private Noah()
		{
		}

		public string GetVersion()
		{
			return "stand-in (not connected)";
		}

		public void SetDebugMode(bool debug)
		{
			m_debugMode = debug;
		}

		public void SetBannerEffect(BannerEffect effect)
		{
		}

		/// <summary>
		/// Would connect the app to Noah. The stand-in stays unconnected and answers nothing;
		/// callback is kept as connectCallback. option is not used.
		/// </summary>
		public void Connect(string app_id, string secret_key, string action_id, Action<Hashtable> callback, object option)
		{
			if (callback != null) connectCallback = callback;
			log("Connect: not connected (stand-in)");
		}

		/// <summary>
		/// Empty: an unconnected SDK has no Noah ID.
		/// </summary>
		public string GetNoahID()
		{
			return string.Empty;
		}

		public void Commit(string action_id, Action<Hashtable> callback)
		{
			if (callback != null) commitCallback = callback;
		}

		public void SetGUID(string guid, Action<Hashtable> callback)
		{
			if (callback != null) GUIDCallback = callback;
		}

		/// <summary>
		/// No review is ever requested.
		/// </summary>
		public bool GetReviewFlag()
		{
			return false;
		}

		/// <summary>
		/// There are no offers.
		/// </summary>
		public bool GetOfferFlag()
		{
			return false;
		}

		/// <summary>
		/// No banner is shown, so it takes no room.
		/// </summary>
		public Vector2 GetBannerSize(BannerSize size)
		{
			return Vector2.zero;
		}

		/// <summary>
		/// Shows nothing; callback is kept as showBannerViewCallback.
		/// </summary>
		public void ShowBannerView(BannerSize size, int x, int y, Action<Hashtable> callback)
		{
			if (callback != null) showBannerViewCallback = callback;
		}

		public void CloseBanner()
		{
		}

		/// <summary>
		/// Opens no offer wall; callback is kept as offerCallback.
		/// </summary>
		public void Offer(string uid, Orientation orientation, Action<Hashtable> callback)
		{
			if (callback != null) offerCallback = callback;
		}

		public void OfferFromBanner()
		{
		}

		/// <summary>
		/// Opens no review page; callback is kept as reviewCallback.
		/// </summary>
		public void Review(Action<Hashtable> callback)
		{
			if (callback != null) reviewCallback = callback;
		}

		public void WidgetView()
		{
		}

		public void Suspend()
		{
			m_suspended = true;
		}

		public void Resume()
		{
			m_suspended = false;
		}

		public void Close()
		{
			m_suspended = false;
		}

		private void log(string message)
		{
			if (m_debugMode) {
				Debug.Log("Noah " + message + (m_suspended ? " (suspended)" : string.Empty));
			}
		}
	}
}
