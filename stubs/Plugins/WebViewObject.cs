// Stand-in for WebViewObject, the game's extended unity-webview plug-in (a native web view laid over the screen); it shows nothing and only holds its state.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A web page shown over the screen, above a bottom margin. m_url is the page opened when the view
/// starts (then shown); LoadURL / LoadURLWithCookie open another. Nothing is fetched or drawn
/// here: the view keeps the page address, whether it is shown, its rectangle and the cookies it
/// was given, and logs each page it is asked to open.
/// </summary>
public class WebViewObject : MonoBehaviour
{
	public delegate void BlankDelegate();

	public string m_url = string.Empty;		// 起動時に開くページ
	public int m_bottomMargin = 0;			// 画面下の余白(ピクセル)
	// Called when the page opens a link in the outside browser (target="_blank"); no page is shown
	// here, so nothing opens one.
	public BlankDelegate m_DlgtBlank;

	private string m_currentURL = string.Empty;
	private bool m_visible = false;
	private Rect m_rect;
	// domain -> (name -> value)
	private Dictionary<string, Dictionary<string, string>> m_cookies = new Dictionary<string, Dictionary<string, string>>();

	private void Start()
	{
		SetRect();
		if (!string.IsNullOrEmpty(m_url))
		{
			LoadURL(m_url);
			Show();
		}
	}

	public void LoadURL(string url)
	{
		m_currentURL = (url != null) ? url : string.Empty;
		Debug.Log("WebViewObject: open " + m_currentURL);
	}

	/// <summary>
	/// Opens url sending the cookies added for its host.
	/// </summary>
	public void LoadURLWithCookie(string url)
	{
		LoadURL(url);
	}

	public void AddCookieDictionary(string domain, string value, string name)
	{
		string key = (domain != null) ? domain : string.Empty;
		Dictionary<string, string> cookies;
		if (!m_cookies.TryGetValue(key, out cookies))
		{
			cookies = new Dictionary<string, string>();
			m_cookies[key] = cookies;
		}
		cookies[(name != null) ? name : string.Empty] = (value != null) ? value : string.Empty;
	}

	public void ClearCookieDictionary()
	{
		m_cookies.Clear();
	}

	/// <summary>
	/// No page is ever being fetched here, so there is nothing to stop; the page address stays.
	/// </summary>
	public void StopLoading()
	{
	}

	/// <summary>
	/// Lays the view over the whole screen above m_bottomMargin.
	/// </summary>
	public void SetRect()
	{
		m_rect = new Rect(0.0f, 0.0f, Screen.width, Mathf.Max(0, Screen.height - m_bottomMargin));
	}

	public void Show()
	{
		m_visible = true;
	}

	public void Hide()
	{
		m_visible = false;
	}

	public bool IsShow()
	{
		return m_visible;
	}
}
