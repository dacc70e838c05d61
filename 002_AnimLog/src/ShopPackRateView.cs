/*
 * Opens the web view at m_url after replacing its cookie dictionary with the cookies held by the
 * server web access, so the page loads with those cookies.
 */
using UnityEngine;

public class ShopPackRateView : WebViewObject2 {

	public override void Start()
	{
		System.Net.CookieCollection cookies = ServerWebAccessScript.GetCookieCollection();

		m_webView.ClearCookieDictionary();

		foreach (System.Net.Cookie cookie in cookies) {
			m_webView.AddCookieDictionary(cookie.Domain, cookie.Value, cookie.Name);
		}

		/* Open the web page. */
		m_webView.LoadURLWithCookie(m_url);
		m_webView.Show();
	}
}
