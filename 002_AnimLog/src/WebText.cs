using System.Collections;
using UnityEngine;

/// <summary>
/// A message body shown as HTML text over the window (the mail and board bodies). It keeps the
/// text, whether it is shown and its opacity; FadeIn / FadeOut change the opacity over the given
/// seconds, and a faded-out text ends hidden. A coordinate link in the text ("go to x, y") is
/// answered through m_dlgtLocationLink.
/// </summary>
public class WebText : MonoBehaviour
{
	public delegate void LocationLinkDelegate(int x, int y);

	// Called with the map coordinates of a tapped coordinate link.
	public LocationLinkDelegate m_dlgtLocationLink;

	// The colour of plain text; links made from the body use it too (GetDefaultColorTag).
	public Color m_DefaultColor = Color.white;

	private string m_Text = string.Empty;
	private bool m_Show = false;
	private float m_Alpha = 1.0f;
	private Coroutine m_Fade;

	public string Text
	{
		get { return m_Text; }
		set { m_Text = (value != null) ? value : string.Empty; }
	}

	/// <summary>
	/// Shows the text at once, fully opaque, stopping a fade in progress.
	/// </summary>
	public void Show()
	{
		StopFade();
		m_Alpha = 1.0f;
		m_Show = true;
	}

	/// <summary>
	/// Hides the text at once, stopping a fade in progress.
	/// </summary>
	public void Hide()
	{
		StopFade();
		m_Show = false;
	}

	public bool IsShow()
	{
		return m_Show;
	}

	/// <summary>
	/// Shows the text from transparent to opaque over time seconds (0: at once).
	/// </summary>
	public void FadeIn(float time = 0.2f)
	{
		StopFade();
		m_Show = true;
		if(time <= 0.0f || !gameObject.activeInHierarchy) {
			m_Alpha = 1.0f;
			return;
		}
		m_Alpha = 0.0f;
		m_Fade = StartCoroutine(Fade(0.0f, 1.0f, time, true));
	}

	/// <summary>
	/// Fades the shown text to transparent over time seconds (0: at once), then hides it.
	/// </summary>
	public void FadeOut(float time = 0.2f)
	{
		StopFade();
		if(!m_Show) {
			return;
		}
		if(time <= 0.0f || !gameObject.activeInHierarchy) {
			m_Alpha = 0.0f;
			m_Show = false;
			return;
		}
		m_Fade = StartCoroutine(Fade(m_Alpha, 0.0f, time, false));
	}

	/// <summary>
	/// The HTML colour of plain text, "#RRGGBB".
	/// </summary>
	public string GetDefaultColorTag()
	{
		return string.Format("#{0:X2}{1:X2}{2:X2}", ToByte(m_DefaultColor.r), ToByte(m_DefaultColor.g), ToByte(m_DefaultColor.b));
	}

	private static int ToByte(float value)
	{
		return Mathf.Clamp(Mathf.RoundToInt(value * 255.0f), 0, 255);
	}

	private void StopFade()
	{
		if(m_Fade != null) {
			StopCoroutine(m_Fade);
			m_Fade = null;
		}
	}

	private IEnumerator Fade(float from, float to, float time, bool show)
	{
		float elapsed = 0.0f;
		while(elapsed < time) {
			m_Alpha = Mathf.Lerp(from, to, elapsed / time);
			yield return null;
			elapsed += Time.deltaTime;
		}
		m_Alpha = to;
		m_Show = show;
		m_Fade = null;
	}
}
