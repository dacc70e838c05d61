// Stand-in for the EZ GUI toolkit: UITextField, a text input box; typed text goes through its validation delegate, then Commit calls its commit delegate and scriptWithMethodToInvoke.methodToInvoke.
using UnityEngine;

public class UITextField : SpriteRoot, IUIObject, IKeyFocusable
{
	// Returns the text to keep for what was typed; insertionPoint is the caret position.
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertionPoint);

	public TouchScreenKeyboardType type = TouchScreenKeyboardType.Default;
	// Sent methodToInvoke (by SendMessage) when the typed text is committed.
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;

	protected string m_text = string.Empty;
	protected bool m_controlIsEnabled = true;
	protected bool m_dropHandled;
	protected ValidationDelegate m_validationDelegate;
	protected EZKeyboardCommitDelegate m_commitDelegate;

	public string Text
	{
		get { return m_text; }
		set
		{
			m_text = value ?? string.Empty;
			SpriteText label = GetComponentInChildren<SpriteText>(true);
			if (label != null)
				label.Text = m_text;
		}
	}

	public bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public bool DropHandled
	{
		get { return m_dropHandled; }
		set { m_dropHandled = value; }
	}

	public void SetValidationDelegate(ValidationDelegate del)
	{
		m_validationDelegate = del;
	}

	public void SetCommitDelegate(EZKeyboardCommitDelegate del)
	{
		m_commitDelegate = del;
	}

	/// <summary>The keyboard closed with the text accepted: tells the commit delegate, then sends methodToInvoke.</summary>
	public void Commit()
	{
		if (m_commitDelegate != null)
			m_commitDelegate(this);
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.DontRequireReceiver);
	}
}
