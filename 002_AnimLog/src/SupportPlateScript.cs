using UnityEngine;

/// <summary>
/// One plate of the support list window (SupportWindowScript): it holds its support entry, the
/// list it sits in, the window's change callback and name-tap callback, and the two shared fonts
/// and text writer the window's plates draw their name and message with.
/// </summary>
public class SupportPlateScript : MonoBehaviour
{
	private SIM_SupportData.Support m_Support;
	private UIScrollList m_ScrollList;
	// Called after this plate changed the list (the window updates its empty message and slider).
	private System.Action m_TapDelegate;
	// Called with the id of the player whose name was tapped.
	private System.Action<int> m_TapNameDelegate;
	private SharedSystemFont2Script m_SharedSystemFontName;
	private SharedSystemFont2Script m_SharedSystemFontMessage;
	private TextWriterScript m_TextWriter;

	/// <summary>
	/// Sets the plate up for one support entry; the window writes every plate's text in one pass
	/// after all plates are added.
	/// </summary>
	public void Initialize(SIM_SupportData.Support support, UIScrollList scrollList, System.Action tapDelegate, System.Action<int> tapNameDelegate, SharedSystemFont2Script sharedSystemFontName, SharedSystemFont2Script sharedSystemFontMessage, TextWriterScript textWriter)
	{
		m_Support = support;
		m_ScrollList = scrollList;
		m_TapDelegate = tapDelegate;
		m_TapNameDelegate = tapNameDelegate;
		m_SharedSystemFontName = sharedSystemFontName;
		m_SharedSystemFontMessage = sharedSystemFontMessage;
		m_TextWriter = textWriter;
	}
}
