// Stand-in for WebViewObject2, the game's extended unity-webview plug-in script that opens one page (m_url) in a WebViewObject when it starts.
using UnityEngine;

/// <summary>
/// Opens m_url in its WebViewObject (the one on the same object, added if missing) and shows it.
/// Subclasses override Start to prepare the view first (ShopPackRateView adds the session
/// cookies).
/// </summary>
public class WebViewObject2 : MonoBehaviour
{
	public string m_url = string.Empty;		// 開くページ
	public WebViewObject m_webView;

	private void Awake()
	{
		if (m_webView == null)
		{
			m_webView = GetComponent<WebViewObject>();
		}
		if (m_webView == null)
		{
			m_webView = gameObject.AddComponent<WebViewObject>();
		}
	}

	public virtual void Start()
	{
		m_webView.LoadURL(m_url);
		m_webView.Show();
	}
}
